namespace TORBELOR.Windows.Controls.Carousel.Animations
{
    /// <summary>
    /// Specifies the current state of storyboard.
    /// </summary>
    public enum PathAnimationState
    {
        /// <summary>
        /// The animation has not started.
        /// </summary>
        NotStarted = 0,

        /// <summary>
        /// The animation has started.
        /// </summary>
        Started = 1,

        /// <summary>
        /// The animation has finished.
        /// </summary>
        Finished = 2
    }
}

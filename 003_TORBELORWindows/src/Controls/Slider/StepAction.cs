namespace TORBELOR.Windows.Controls.Slider
{
    /// <summary>
    /// What a step (a key, a click on the track or a handle) does to the selection range of a RadSlider.
    /// </summary>
    public enum StepAction
    {
        /// <summary>
        /// The nearer end of the range moves, so the range grows or shrinks.
        /// </summary>
        ChangeRange,

        /// <summary>
        /// The whole range moves, keeping its length.
        /// </summary>
        MoveRange,
    }
}

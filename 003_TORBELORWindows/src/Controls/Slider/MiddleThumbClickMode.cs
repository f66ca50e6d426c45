namespace TORBELOR.Windows.Controls.Slider
{
    /// <summary>
    /// Which mode to use for middle thumb.
    /// </summary>
    public enum MiddleThumbClickMode
    {
        /// <summary>
        /// No action is performed when clicking on the middle thumb.
        /// </summary>
        None,

        /// <summary>
        /// Closest thumb is decreased when clicking on the middle thumb.
        /// </summary>
        DecreaseNearestThumb,
    }
}

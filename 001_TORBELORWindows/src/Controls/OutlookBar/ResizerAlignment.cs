namespace TORBELOR.Windows.Controls.OutlookBar
{
    /// <summary>
    /// Specifies an alignmet of the Resizer keyboard element.
    /// </summary>
    public enum ResizerAlignment
    {
        /// <summary>
        /// Default, resizer is placed on the right edge.
        /// </summary>
        Right = 0,

        /// <summary>
        /// Reversed, resizer is placed on the left edge.
        /// </summary>
        Left = 1,
    }
}

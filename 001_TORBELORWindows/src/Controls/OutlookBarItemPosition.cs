namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the position of the items in the RadOutlookBarPanel.
    /// </summary>
    public enum OutlookBarItemPosition
    {
        /// <summary>
        /// The item is in no particular position.
        /// </summary>
        None = 0,

        /// <summary>
        /// The item is in the active area.
        /// </summary>
        ActiveArea,

        /// <summary>
        /// The item is in the minimized area.
        /// </summary>
        MinimizedArea,

        /// <summary>
        /// The item is in the overflow area.
        /// </summary>
        OverflowArea,
    }
}

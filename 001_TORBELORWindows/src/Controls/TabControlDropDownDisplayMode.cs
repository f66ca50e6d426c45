namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the display behavior of the TabControl's dropdown button.
    /// </summary>
    public enum TabControlDropDownDisplayMode
    {
        /// <summary>
        /// The dropdown button is not visible even when the tabs do not fit into the available space.
        /// </summary>
        Collapsed,

        /// <summary>
        /// The dropdown button is always visible.
        /// </summary>
        Visible,

        /// <summary>
        /// The dropdown button is visible only when the tabs do not fit into the available space.
        /// </summary>
        WhenNeeded
    }
}

namespace TORBELOR.Windows.Controls.TabControl
{
    /// <summary>
    /// Describes a possible overflow mode.
    /// </summary>
    public enum TabOverflowMode
    {
        /// <summary>
        /// In scroll mode the user can scroll the RadTabPanel with buttons.
        /// </summary>
        Scroll,

        /// <summary>
        /// In wrap mode the items are wrapped.
        /// </summary>
        Wrap
    }
}

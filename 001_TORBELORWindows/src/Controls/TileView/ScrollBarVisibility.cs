namespace TORBELOR.Windows.Controls.TileView
{
    /// <summary>
    /// Specifies the possible states for a scroll bar.
    /// </summary>
    public enum ScrollBarVisibility
    {
        /// <summary>
        /// All elements on the container that can scroll have a manual scrollable region. 
        /// If the content extends past the boundaries of the viewport and scrolling is possible, 
        /// scroll bars are shown. This setting is the default value.Otherwise, no scroll bars are shown.
        /// </summary>
        Auto = 0,

        /// <summary>
        /// All elements on the container that can scroll have a manual scrollable region. 
        /// If the content extends past the boundaries of the viewport and scrolling is possible, 
        /// scroll bars are shown.Otherwise, the scroll bars are disabled.
        /// </summary>
        Visible = 1,

        /// <summary>
        /// All elements on the container that can scroll have a manual scrollable region. 
        /// The presenter never displays scroll bars.
        /// </summary>
        Collapsed = 2
    }
}

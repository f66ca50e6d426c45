namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines available scroll modes for the <see cref="RadTabControl"/> when the OverlfowMode is Scroll.
    /// </summary>
    public enum TabControlScrollMode
    {
        /// <summary>
        /// Scrolling in pixels.
        /// </summary>
        Pixel = 0,

        /// <summary>
        /// Scrolling to the next/previous tab item.
        /// </summary>
        Item = 1,

        /// <summary>
        /// Scrolling to the next/previous page. When the header area has enough space the scrolling to the next/previous items will be disabled.
        /// </summary>
        Viewport = 2,
    }
}

namespace TORBELOR.Windows.Controls.TileView
{
    /// <summary>
    /// Drag mode for RadTileView to pull up the header
    /// </summary>
    public enum TileViewDragMode
    {
        /// <summary>
        /// To pull up the header slide item to left to right
        /// </summary>
        Slide = 0,

        /// <summary>
        /// To pull up the header swap between items
        /// </summary>
        Swap = 1,
    }
}

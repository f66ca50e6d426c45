namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Describes the state of RadTileViewItem.
    /// </summary>
    public enum TileViewItemState
    {
        /// <summary>
        /// The RadTileViewItem is at its normal state.
        /// </summary>
        Restored,

        /// <summary>
        /// The RadTileViewItem is in maximized state.
        /// </summary>
        Maximized,

        /// <summary>
        /// The RadTileViewItem is in header minized state.
        /// </summary>
        Minimized
    }
}

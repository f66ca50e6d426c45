namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies the way RadTileViewItem can change its state when the user changes it from header minimized to normal/maximized or vice versa.
    /// </summary>
    public enum TileStateChangeTrigger
    {
        /// <summary>
        /// No change on user action.
        /// </summary>
        None,

        /// <summary>
        /// The state changes on single click on RadTileViewItem header.
        /// </summary>
        SingleClick,

        /// <summary>
        /// The state changes on double click on RadTileViewItem header.
        /// </summary>
        DoubleClick
    }
}

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Specifies number of RadTileViewItems that can be maximized at one time in RadTileView.
    /// </summary>
    public enum TileViewMaximizeMode
    {
        /// <summary>
        /// No items can be maximized.
        /// </summary>
        Zero = 0,

        /// <summary>
        /// Zero or one items can be maximized.
        /// </summary>
        ZeroOrOne = 1,

        /// <summary>
        /// Just one item can be maximized.
        /// </summary>
        One = 2
    }
}

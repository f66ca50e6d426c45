using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The data of <see cref="RadTileList.AutoGeneratingTile"/>: the tile made for a data item, which
    /// the handler may change, or leave out by setting Cancel.
    /// </summary>
    public class AutoGeneratingTileEventArgs : CancelEventArgs
    {
        public AutoGeneratingTileEventArgs(Tile tile)
        {
            this.Tile = tile;
        }

        /// <summary>
        /// Gets the generated tile.
        /// </summary>
        public Tile Tile { get; private set; }
    }
}

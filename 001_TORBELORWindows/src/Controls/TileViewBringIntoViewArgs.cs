/*
 * The data of RadTileView's RequestBringItemIntoView: the index of the item the tile view's panel
 * is asked to scroll into view.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    public class TileViewBringIntoViewArgs : EventArgs
    {
        public TileViewBringIntoViewArgs(int index)
        {
            this.Index = index;
        }

        /// <summary>
        /// Gets the index, in the tile view's Items, of the item to bring into view.
        /// </summary>
        public int Index { get; private set; }
    }
}

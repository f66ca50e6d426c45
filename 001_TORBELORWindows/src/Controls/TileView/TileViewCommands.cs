/*
 * Provides the routed command that toggles a tile's state, created on first access and shared
 * afterward.
 */
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.TileView
{
    /// <summary>
    /// Exposes the ToggleTileState command. 
    /// </summary>
    public static class TileViewCommands
    {
        private static RoutedUICommand toggleTileState;

        /// <summary>
        /// Switches the state of a RadTileViewItem between (Restored/Maximized), (Restored/Minimized), ( Maximized/Minimized).
        /// </summary>
        public static RoutedUICommand ToggleTileState
        {
            get
            {
                // Builds the command with its display text, name and owning type on the first
                // call, then returns that same instance on every later call.
                if (TileViewCommands.toggleTileState == null)
                {
                    TileViewCommands.toggleTileState = new RoutedUICommand("Toggle TileState", "ToggleTileState", typeof(TileViewCommands));
                }
                return TileViewCommands.toggleTileState;
            }
        }
    }
}

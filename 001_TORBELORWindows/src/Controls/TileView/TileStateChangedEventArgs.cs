/*
 * Carries the new and previous tile state along with a routed event, so handlers can compare them.
 * Both values are fixed once the object is built, because their setters are private.
 */
using System.Windows;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls.TileView
{
    /// <summary>
    /// Contains information about the state of a RadTileViewComponent that is changing in response to the RadTileViewItem.minimizeCommand() Method and the RadTileViewItem.maximizeCommand() Method.
    /// </summary>
    public class TileStateChangedEventArgs : RadRoutedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the TileStateChangedEventArgs class.
        /// </summary>
        public TileStateChangedEventArgs()
            : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the TileStateChangedEventArgs class using the specified routed event, source, current tile state and the previous tile state.
        /// </summary>
        /// <param name="routedEvent">The routed event to invoke.</param>
        /// <param name="source">The system that is generating the event.</param>
        /// <param name="tileState">The current RadTileView state of a RadTileView component.</param>
        /// <param name="oldState">The previous state of a RadTileView component.</param>
        public TileStateChangedEventArgs(RoutedEvent routedEvent, object source, TileViewItemState tileState, TileViewItemState oldState)
        {
            // The event and source are assigned through properties rather than passed to a base
            // constructor, so the parameterless base runs first. The parameterless constructor
            // above leaves both tile states at their enum default.
            this.RoutedEvent = routedEvent;
            this.Source = source;
            this.TileState = tileState;
            this.OldTileState = oldState;
        }

        /// <summary>
        /// Gets the current state of a RadTileViewComponent.
        /// </summary>
        public TileViewItemState TileState { get; private set; }

        /// <summary>
        /// Gets the previous state of a RadTileViewComponent.
        /// </summary>
        public TileViewItemState OldTileState { get; private set; }
    }
}

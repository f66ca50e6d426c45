using System.Windows;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Represents an interface that gives the UI the possibility to change the UI of the element while dragging.
    /// </summary>
    public interface IDragVisualProvider
    {
        /// <summary>
        /// Creates the drag visual that is going to be manipulated by the DragDropOperation while dragging.
        /// </summary>
        FrameworkElement CreateDragVisual(DragVisualProviderState state);

        /// <summary>
        /// Gets the visual offset of the Drag Visual.
        /// </summary>
        /// <returns>The position.</returns>
        Point GetDragVisualOffset(DragVisualProviderState state);

        /// <summary>
        /// Gets a value indicating whether to use cursors which are bound to the drag visual.
        /// The default behavior gives the possibility to use external cursors.
        /// </summary>
        bool UseDefaultCursors { get; }
    }
}

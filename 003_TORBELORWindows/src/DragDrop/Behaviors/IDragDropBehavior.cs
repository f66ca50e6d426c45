using System.Collections;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Represents the behavior of the user interface in the different DragDrop states.
    /// </summary>
    /// <typeparam name="TState">The state of the drag drop operation.</typeparam>
    public interface IDragDropBehavior<TState>
    {
        /// <summary>
        /// Determines whether drag drop is allowed to start on the specified drag source.
        /// </summary>
        /// <param name="state">The state.</param>
        bool CanStartDrag(TState state);

        /// <summary>
        /// Determines whether drop is possible on the specified target drop.
        /// </summary>
        /// <param name="state">The state.</param>
        bool CanDrop(TState state);

        /// <summary>
        /// Performs the actual drop operation against the specified target drop.
        /// </summary>
        /// <param name="state">The state.</param>
        void Drop(TState state);

        /// <summary>
        /// Called when the drag drop operation is cancelled.
        /// </summary>
        /// <param name="state">The state.</param>
        void DragDropCanceled(TState state);

        /// <summary>
        /// Called when the drag drop operation is completed.
        /// </summary>
        /// <param name="state">The state.</param>
        void DragDropCompleted(TState state);
        
        /// <summary>
        /// Called while the item is dragged over the target drop.
        /// Offers an opportunity to correct the dragged items.
        /// For example a color picker is draggable, but only color values are droppable.
        /// checking whether the data item being dragged is actually a color could be implemented here.
        /// </summary>
        /// <param name="state">The state.</param>
        IEnumerable CoerceDraggedItems(TState state);
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Windows;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Contains information that can be used to create a drag visual.
    /// </summary>
    public class DragVisualProviderState
    {
        /// <summary>
        /// Initializes a new instance of the DragVisualProviderState class.
        /// </summary>
        /// <param name="relativeStartPoint">The drag start point, relative to the dragged item.</param>
        /// <param name="draggedItems">The dragged items.</param>
        /// <param name="draggedItemContainers">The containers for the dragged items.</param>
        /// <param name="host">The drag host.</param>
        public DragVisualProviderState(
            Point relativeStartPoint, 
            IEnumerable draggedItems, 
            IEnumerable<DependencyObject> draggedItemContainers, 
            FrameworkElement host)
        {
            RelativeStartPoint = relativeStartPoint;
            DraggedItems = draggedItems;
            DraggedItemContainers = draggedItemContainers;
            Host = host;
        }

        /// <summary>
        /// Gets the drag start point, relative to the dragged item.
        /// </summary>
        public Point RelativeStartPoint { get; private set; }

        /// <summary>
        /// Gets the dragged items.
        /// </summary>
        public IEnumerable DraggedItems { get; private set; }

        /// <summary>
        /// Gets the containers of the dragged items.
        /// </summary>
        public IEnumerable<DependencyObject> DraggedItemContainers { get; private set; }

        /// <summary>
        /// Gets the drag host.
        /// </summary>
        public FrameworkElement Host { get; private set; }
    }
}

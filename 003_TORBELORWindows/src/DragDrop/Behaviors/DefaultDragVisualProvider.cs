using System;
using System.Linq;
using System.Windows;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Provider responsible for the default drag visual.
    /// </summary>
    public class DefaultDragVisualProvider : IDragVisualProvider
    {
        /// <summary>
        /// Gets or sets a value indicating whether the visual provider takes control over the drag and drop cursor.
        /// </summary>
        /// <value><c>true</c> if the provider should take control over the cursor; otherwise, <c>false</c>.</value>
        public bool UseDefaultCursors
        {
            get;
            set;
        }

        /// <summary>
        /// Creates the drag visual using the specified drag visual provider state.
        /// </summary>
        /// <param name="state">The drag visual provider state.</param>
        /// <returns>A drag visual that consists of a ContentControl.</returns>
        public FrameworkElement CreateDragVisual(DragVisualProviderState state)
        {
            var dragVisual = GetDragVisual();
            Theme theme = StyleManager.GetTheme(state.Host);
            if (theme != null)
            {
                StyleManager.SetTheme(dragVisual, theme);
            }

            if (state.DraggedItems.OfType<object>().Count() > 1)
            {
                dragVisual.Content = string.Format("Dragging {0} items.", state.DraggedItems.OfType<object>().Count());
                dragVisual.IsDraggingMultipleItems = true;
            }
            else
            {
                dragVisual.Content = state.DraggedItems.OfType<object>().FirstOrDefault();
            }

            return dragVisual;
        }

        /// <summary>
        /// Gets the offset from the mouse pointer, which should be used, when positioning the drag visual.
        /// </summary>
        /// <param name="state">The drag visual provider state.</param>
        /// <returns>The offset.</returns>
        public Point GetDragVisualOffset(DragVisualProviderState state)
        {
            return state.RelativeStartPoint;
        }

        internal virtual DragVisual GetDragVisual()
        {
            return new DragVisual();
        }
    }
}

using System.Windows;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Provider for empty drag visuals.
    /// </summary>
    public class EmptyDragVisualProvider : IDragVisualProvider
    {
        /// <summary>
        /// Creates the drag visual using the specified drag visual provider state.
        /// </summary>
        /// <param name="state">The drag visual provider state.</param>
        /// <returns>An empty drag visual.</returns>
        public FrameworkElement CreateDragVisual(DragVisualProviderState state)
        {
            return null;
        }

        /// <summary>
        /// Gets the offset from the mouse pointer, which should be used, when positioning the drag visual.
        /// </summary>
        /// <param name="state">The drag visual provider state.</param>
        /// <returns>An empty point.</returns>
        public Point GetDragVisualOffset(DragVisualProviderState state)
        {
            return new Point();
        }

        /// <summary>
        /// Gets a value indicating whether the visual provider takes control over the drag and drop cursor.
        /// </summary>
        /// <value><c>true</c> if the provider should take control over the cursor; otherwise, <c>false</c>.</value>
        public bool UseDefaultCursors
        {
            get
            {
                return true;
            }
        }
    }
}

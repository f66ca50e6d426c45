using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Provider responsible for a drag visual, which contains screenshots of the dragged items.
    /// </summary>
    public class ScreenshotDragVisualProvider : IDragVisualProvider
    {
        /// <summary>
        /// Creates the drag visual using the specified drag visual provider state.
        /// </summary>
        /// <param name="state">The drag visual provider state.</param>
        /// <returns>A drag visual that consists of a StackPanel, containing multiple Rectangles.</returns>
        public FrameworkElement CreateDragVisual(DragVisualProviderState state)
        {
            var panel = new StackPanel();

            var containers = state.DraggedItemContainers.OfType<FrameworkElement>().Select(CreateRectangle);
            foreach (Rectangle container in containers)
            {
                panel.Children.Add(container);
            }

            return panel;
        }

        /// <summary>
        /// Gets the offset from the mouse pointer, which should be used, when positioning the drag visual.
        /// </summary>
        /// <param name="state">The drag visual provider state.</param>
        /// <returns>An empty point, as the entire dragged items are positioned at the very top-left.</returns>
        public Point GetDragVisualOffset(DragVisualProviderState state)
        {
            return default(Point);
        }

        private static Rectangle CreateRectangle(FrameworkElement container)
        {
            return new Rectangle
            {
                Width = container.RenderSize.Width,
                Height = container.RenderSize.Height,
                Fill = new VisualBrush(container)
            };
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

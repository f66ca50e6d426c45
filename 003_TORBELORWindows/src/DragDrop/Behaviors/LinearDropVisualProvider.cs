using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.DragDrop;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// The default drop visual of RadListBox: a LinearDropVisual line at the leading edge of the
    /// item the dragged items would be inserted before, or after the last item. Locations are
    /// relative to the scroll viewer that holds the panel (the frame the list box template lays
    /// its drop placeholder over), or to the list box when there is none.
    /// </summary>
    public class LinearDropVisualProvider : IDropVisualProvider
    {
        public FrameworkElement CreateDropVisual()
        {
            return new LinearDropVisual();
        }

        public Point GetLocation(RadListBoxItem container, Panel panel)
        {
            return container.TranslatePoint(new Point(), GetHost(panel, container.ParentSelector));
        }

        /// <summary>
        /// The line needs no room of its own, so the item keeps its margin.
        /// </summary>
        public Thickness GetDropCueHighlightMargin(RadListBoxItem container, Panel panel, FrameworkElement dropVisual)
        {
            return container.Margin;
        }

        /// <summary>
        /// Turns the line across the panel's orientation and makes it as long as the item (or the
        /// panel, when there is no item).
        /// </summary>
        public void VisualizeDropPlaceholderStarted(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual)
        {
            LinearDropVisual visual = dropVisual as LinearDropVisual;
            if (visual == null)
            {
                return;
            }

            Orientation orientation = GetOrientation(panel);
            FrameworkElement extent = (FrameworkElement)container ?? panel;
            visual.UpdateOrientationState(orientation);
            if (orientation == Orientation.Vertical)
            {
                visual.Width = extent.ActualWidth;
                visual.ClearValue(FrameworkElement.HeightProperty);
            }
            else
            {
                visual.Height = extent.ActualHeight;
                visual.ClearValue(FrameworkElement.WidthProperty);
            }
        }

        public void VisualizeDropPlaceholderEnded(RadListBoxItem container, Panel panel, object dataItem, FrameworkElement dropVisual)
        {
        }

        /// <summary>
        /// The point just past the last item; the start of the panel when the list is empty, its
        /// far edge when the last item has no container.
        /// </summary>
        public static Point GetLocationForTheLastItem(RadListBox listBox, Panel panel)
        {
            bool vertical = GetOrientation(panel) == Orientation.Vertical;
            int count = listBox.Items.Count;
            FrameworkElement last = count > 0 ? listBox.ItemContainerGenerator.ContainerFromIndex(count - 1) as FrameworkElement : null;
            if (last == null)
            {
                Point origin = panel.TranslatePoint(new Point(), GetHost(panel, listBox));
                if (count > 0)
                {
                    origin.Offset(vertical ? 0 : panel.ActualWidth, vertical ? panel.ActualHeight : 0);
                }

                return origin;
            }

            Point location = last.TranslatePoint(new Point(), GetHost(panel, listBox));
            location.Offset(vertical ? 0 : last.ActualWidth, vertical ? last.ActualHeight : 0);
            return location;
        }

        private static UIElement GetHost(Panel panel, UIElement listBox)
        {
            return (UIElement)panel.ParentOfType<ScrollViewer>() ?? listBox ?? panel;
        }

        private static Orientation GetOrientation(Panel panel)
        {
            StackPanel stackPanel = panel as StackPanel;
            if (stackPanel != null)
            {
                return stackPanel.Orientation;
            }

            VirtualizingStackPanel virtualizingStackPanel = panel as VirtualizingStackPanel;
            if (virtualizingStackPanel != null)
            {
                return virtualizingStackPanel.Orientation;
            }

            WrapPanel wrapPanel = panel as WrapPanel;
            return wrapPanel != null ? wrapPanel.Orientation : Orientation.Vertical;
        }
    }
}

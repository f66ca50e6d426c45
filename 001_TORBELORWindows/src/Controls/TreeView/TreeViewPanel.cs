/*
 * The items panel of a RadTreeView: a virtualizing stack panel that, before a container scrolled
 * out of view is cleaned up, raises CleanUpVirtualizedItem, whose handlers can keep the container.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.TreeView
{
    public class TreeViewPanel : VirtualizingStackPanel
    {
        public static new readonly RoutedEvent CleanUpVirtualizedItemEvent =
            EventManager.RegisterRoutedEvent("CleanUpVirtualizedItem", RoutingStrategy.Bubble, typeof(CleanUpVirtualizedItemEventHandler), typeof(TreeViewPanel));

        /// <summary>
        /// Occurs before a virtualized container is cleaned up; it bubbles to the tree.
        /// </summary>
        public event CleanUpVirtualizedItemEventHandler CleanUpVirtualizedItem
        {
            add { this.AddHandler(CleanUpVirtualizedItemEvent, value); }
            remove { this.RemoveHandler(CleanUpVirtualizedItemEvent, value); }
        }

        protected override void OnCleanUpVirtualizedItem(System.Windows.Controls.CleanUpVirtualizedItemEventArgs e)
        {
            CleanUpVirtualizedItemEventArgs args = new CleanUpVirtualizedItemEventArgs(e.Value, e.UIElement);
            this.RaiseEvent(args);
            if (args.Cancel)
            {
                e.Cancel = true;
            }

            base.OnCleanUpVirtualizedItem(e);
        }
    }
}

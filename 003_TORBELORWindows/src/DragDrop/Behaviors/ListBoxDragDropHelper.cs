using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.Primitives;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Defines the worker class used to actually perform all work involved in 
    /// performing drag/drop operations on the ListBox.
    /// </summary>
    public class ListBoxDragDropHelper : DragDropHelper<ListBoxDragDropBehavior, DragDropState>
    {
        /// <summary>
        /// Determine the drag source from the original element provided.
        /// </summary>
        /// <param name="element">The original element.</param>
        /// <returns>The drag source.</returns>
        protected override FrameworkElement FindDragSource(FrameworkElement element)
        {
            return element as ListBox ?? element.ParentOfType<ListBox>();
        }

        /// <summary>
        /// Determine the dragged item from the original element provided.
        /// </summary>
        /// <param name="element">The original element.</param>
        /// <returns>The dragged item.</returns>
        protected override FrameworkElement FindDraggedItem(FrameworkElement element)
        {
            return element as ListBoxItem ?? element.ParentOfType<ListBoxItem>();
        }

        /// <summary>
        /// Determine the drop items control from the original element provided.
        /// </summary>
        /// <param name="element">The original element.</param>
        /// <param name="data">The dragged data.</param>
        /// <returns>The drop control.</returns>
        protected override FrameworkElement FindDropItemsControl(FrameworkElement element, object data)
        {
            return element as ListBox ?? element.ParentOfType<ListBox>();
        }

        /// <summary>
        /// Determine the drop target from the original element provided.
        /// </summary>
        /// <param name="element">The original element.</param>
        /// <returns>The drop target.</returns>
        protected override FrameworkElement FindDropTarget(FrameworkElement element)
        {
            return element as ListBoxItem ?? element.ParentOfType<ListBoxItem>();
        }

        /// <summary>
        /// Get all the items currently being dragged.
        /// </summary>
        /// <param name="draggedItem">The item container core.</param>
        /// <returns>An IEnumerable&lt;object&gt; of all currently selected items.</returns>
        protected override IEnumerable<object> GetDraggedItems(FrameworkElement draggedItem)
        {
            ListBox listBox = draggedItem.ParentOfType<ListBox>();
            if (listBox != null)
            {
                IList selectedItems = listBox.SelectedItems;
                var dataContext = draggedItem.DataContext;
                if (!selectedItems.Contains(dataContext))
                {
                    if (listBox.SelectionMode == SelectionMode.Single)
                    {
                        listBox.SelectedItem = dataContext;
                    }
                    else
                    {
                        selectedItems.Add(dataContext);
                    }
                }

                return selectedItems.OfType<object>().ToList();
            }
            else
            {
                return Enumerable.Empty<object>();
            }                
        }
    }
}

/*
 * Supplies the list-specific answers that the generic drag-and-drop engine asks for: which element
 * in the visual tree is the source list, the dragged item, the target list and the drop target,
 * and which data items travel with a drag. A single DropVisualHelper per instance shows the
 * insertion marker during DragOver and hides it on leave, drop and completion. RadListBox pushes
 * the marker provider and placeholder into it through the two public setters. When the base drop
 * state has no insert index, the position of the drop target in the destination source is used
 * instead.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Collections.Generic;

using TORBELOR.Windows.Controls.DragDrop;
using TORBELOR.Windows.Controls.Primitives;
using TORBELOR.Windows.DragDrop.Behaviors;

namespace TORBELOR.Windows.Controls
{
    public class RadListBoxDragDropHelper : DragDropHelper<ListBoxDragDropBehavior, DragDropState>
    {
        /// <summary>
        /// Created in the constructor and never replaced, so the provider and placeholder set on it
        /// persist across drags.
        /// </summary>
        private DropVisualHelper dropVisualHelper;

        public RadListBoxDragDropHelper()
        {
            dropVisualHelper = new DropVisualHelper();
        }

        protected override DragDropEffects DragOver(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            if (dropTarget != null)
            {
                // Over the list itself (below the last item) the panel is the list's items panel,
                // not its layout parent.
                RadListBox listBox = dropTarget as RadListBox;
                Panel parentPanel = listBox != null ? listBox.GetItemsPanel() : VisualTreeHelper.GetParent(dropTarget) as Panel;

                // The marker is shown only when that panel is a Panel that is not a Grid. Drag
                // effects are always decided by the base call.
                if (parentPanel != null && !(parentPanel is Grid))
                {
                    System.Collections.IEnumerable items = GetItemsFromDataObject(data, itemType);

                    this.dropVisualHelper.VisualizeDropPlaceholder(dropTarget, parentPanel, items);
                }
            }

            return base.DragOver(dropTarget, dropItemsControl, data, itemType);
        }

        protected override FrameworkElement FindDragSource(FrameworkElement element)
        {
            // Accepts the list itself or its nearest RadListBox ancestor, so a drag started on any
            // element inside an item resolves to the owning list.
            return element as RadListBox ?? element.ParentOfType<RadListBox>();
        }

        protected override FrameworkElement FindDraggedItem(FrameworkElement element)
        {
            return element as RadListBoxItem ?? element.ParentOfType<RadListBoxItem>();
        }

        protected override FrameworkElement FindDropItemsControl(FrameworkElement element, object data)
        {
            return element as RadListBox ?? element.ParentOfType<RadListBox>();
        }

        protected override FrameworkElement FindDropTarget(FrameworkElement element)
        {
            // When the pointer is over no item, for example empty space below the last one, the
            // drop target falls back to the element DropVisualHelper returns.
            return element as RadListBoxItem ??
                   element.ParentOfType<RadListBoxItem>() ??
                   this.dropVisualHelper.FindSelectorAsDropTarget();
        }

        protected override IEnumerable<object> GetDraggedItems(FrameworkElement draggedItem)
        {
            RadListBox listbox = draggedItem.ParentOfType<RadListBox>();

            if (listbox != null)
            {
                System.Collections.IList selectedItems = listbox.SelectedItems;

                object item = listbox.ItemContainerGenerator.ItemFromContainer(draggedItem);
            
                // An unselected item under the pointer joins the drag. In Single mode it replaces
                // the selection; in other modes it is added. For example, with A and B selected in
                // Extended mode, dragging C carries A, B and C.
                if (!selectedItems.Contains(item))
                {
                    if (listbox.SelectionMode == SelectionMode.Single)
                    {
                        // Added to support old behavior (just in case)
                        listbox.SelectedItem = item;
                    }
                    else
                    {
                        selectedItems.Add(item);
                    }
                }

                // Copies the selection into a new list, so later selection changes do not alter
                // the dragged set.
                return selectedItems.OfType<object>().ToList();
            }

            return System.Linq.Enumerable.Empty<object>();
        }

        protected override void DragLeave(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            this.dropVisualHelper.HideDropPlaceholder();
        }

        protected override void Drop(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            RadListBox listbox = dropItemsControl as RadListBox;

            // The items are read before base.Drop runs, and the first one is focused after the
            // drop completes.
            System.Collections.IEnumerable items = GetItemsFromDataObject(data, itemType);

            this.HideDropPlaceholder();

            base.Drop(dropTarget, dropItemsControl, data, itemType);

            listbox.FocusItem(items.OfType<object>().FirstOrDefault());
        }

        protected override void DragDropCompleted(FrameworkElement dropItemsControl, object data, Type itemType, bool wasCanceled)
        {
            HideDropPlaceholder();

            base.DragDropCompleted(dropItemsControl, data, itemType, wasCanceled);
        }

        protected override DragDropState CreateStateForDrop(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            DragDropState state = base.CreateStateForDrop(dropTarget, dropItemsControl, data, itemType);

            // Only when the base finds no index is the drop target looked up in the destination
            // source. That lookup returns -1 unless the source holds the container elements
            // themselves; for example, if the source holds RadListBoxItem elements and the third
            // is the target, the index becomes 2.
            if (state.InsertIndex == -1 &&
                state.DestinationItemsSource != null &&
                dropTarget != null)
            {
                state.InsertIndex = state.DestinationItemsSource.IndexOf(dropTarget);
            }

            return state;
        }

        public void SetDropVisualProvider(IDropVisualProvider dropVisualProvider)
        {
            this.dropVisualHelper.UpdateDropVisual(dropVisualProvider);
        }

        public void SetDropVisualPlaceholder(ContentPresenter dropVisualPlaceholder)
        {
            this.dropVisualHelper.SetDropVisualPlaceholder(dropVisualPlaceholder);
        }

        internal void HideDropPlaceholder()
        {
            this.dropVisualHelper.HideDropPlaceholder();
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Abstract implementation of drag and drop wiring between controls. Provides customization points and core behavior customization
    /// through IDragDropBehavior.
    /// </summary>
    public abstract class DragDropHelper<TBehavior, TState> where TBehavior : DragDropBehavior<TState> where TState : DragDropState, new()
    {
        private bool UseDefaultCursors { get; set; }
        private FrameworkElement source;
        private FrameworkElement destination;

        /// <summary>
        /// Applies an instance of DataConverter to this drag drop concern, allowing customization
        /// of drag drop behavior at runtime.
        /// </summary>
        public DataConverter DataConverter { get; set; }

        /// <summary>
        /// Applies an instance of IDragDropBehavior to this helper, allowing customized
        /// core drag and drop behavior.
        /// </summary>
        public TBehavior DragDropBehavior { get; set; }

        /// <summary>
        /// Applies an instance of IDragVisualProvider to allow external drag visual definition.
        /// </summary>
        public IDragVisualProvider DragVisualProvider { get; set; }

        #region Hooking and Unhooking Events
        internal void HookEvents(FrameworkElement control)
        {
            control.AllowDrop = true;

            DragDropManager.AddDragInitializeHandler(control, DragInitialize);
            DragDropManager.AddGiveFeedbackHandler(control, GiveFeedback);

            DragDropManager.AddDragOverHandler(control, DragOver);
            DragDropManager.AddDragLeaveHandler(control, DragLeave);
            DragDropManager.AddDragEnterHandler(control, DragEnter);

            DragDropManager.AddDragDropCompletedHandler(control, DragDropCompleted);
            DragDropManager.AddDropHandler(control, Drop);
        }

        internal void UnhookEvents(FrameworkElement control)
        {
            DragDropManager.RemoveDragInitializeHandler(control, DragInitialize);
            DragDropManager.RemoveGiveFeedbackHandler(control, GiveFeedback);

            DragDropManager.RemoveDragLeaveHandler(control, DragLeave);
            DragDropManager.RemoveDragOverHandler(control, DragOver);
            DragDropManager.RemoveDragEnterHandler(control, DragEnter);

            DragDropManager.RemoveDragDropCompletedHandler(control, DragDropCompleted);
            DragDropManager.RemoveDropHandler(control, Drop);

            control.AllowDrop = false;
        }
        #endregion
        #region Abstract Methods
        /// <summary>
    /// Provides a method to retrieve an IEnumerable from the given element.
    /// </summary>
    /// <param name="draggedItem">The dragged item.</param>
    /// <returns>An IEnumerable populated with the dragged item(s).</returns>
    protected abstract IEnumerable<object> GetDraggedItems(FrameworkElement draggedItem);

        /// <summary>
        /// Starting at the given element, traverses the VisualTree until the control initiating the drag operation is found.
        /// </summary>
        /// <param name="element">An element in the VisualTree to start traversal from.</param>
        protected abstract FrameworkElement FindDragSource(FrameworkElement element);

        /// <summary>
        /// Starting at the given element, traverses the VisualTree to the top-most "draggable" element.
        /// </summary>
        /// <param name="element">An element in the VisualTree to start traversal from.</param>
        /// <returns>A FrameworkElement containing the data to initiate a drag operation.</returns>
        protected abstract FrameworkElement FindDraggedItem(FrameworkElement element);

        /// <summary>
        /// Provides an implementation to locate the element encapsulating the items to drop.
        /// Starting at the given element, traverses the VisualTree until it finds an element to loaction to drop the data.
        /// </summary>
        /// <param name="element">An element in the VisualTree to start traversal from.</param>
        /// <param name="data">The data being dropped.</param>
        /// <returns>The visual element encapsulating the items to drop.</returns>
        protected abstract FrameworkElement FindDropItemsControl(FrameworkElement element, object data);


    /// <summary>
    /// Provides an element on which to place data being dropped.
    /// </summary>
    /// <param name="element">An element in the VisualTree to start traversal from.</param>
    /// <returns>A FrameworkElement to as a drop target on which to place dropped data.</returns>
    protected abstract FrameworkElement FindDropTarget(FrameworkElement element);
        #endregion

        #region Utility
        protected static IEnumerable GetItemsOfType(IEnumerable enumerable, Type itemType)
        {
            return
                (IEnumerable)
                typeof(Enumerable).GetMethod("OfType").MakeGenericMethod(new[] { itemType }).Invoke(null,
                                                                                                    new object[] { enumerable });
        }

        protected static Type GetInferredItemType(IEnumerable itemsSource)
        {
            if (itemsSource != null)
            {
                Type enumerableType = itemsSource.GetType();
                if (enumerableType.IsGenericType)
                {
                    return enumerableType.GetGenericArguments().FirstOrDefault();
                }

                object item = itemsSource.OfType<object>().FirstOrDefault();
                if (item != null)
                {
                    return item.GetType();
                }
            }
            return null;
        }

        /// <summary>
        /// Obtains the collection an ItemsControl associated with a given control.
        /// Returns null if the control is not an ItemsControl.
        /// </summary>
        protected virtual IList GetItemsSource(FrameworkElement element)
        {
            ItemsControl control = element as ItemsControl;
            if (control == null)
            {
                return null;
            }

            var itemsSource = control.ItemsSource as IList;
            if (itemsSource == null)
            {
                ICollectionView view = control.ItemsSource as ICollectionView;
                if (view == null)
                {
                    CollectionViewSource source = control.ItemsSource as CollectionViewSource;
                    if (source != null)
                    {
                        view = source.View;
                    }
                }
                if (view != null)
                {
                    itemsSource = view.SourceCollection as IList;
                }
            }

            return itemsSource ?? control.Items;
        }

        /// <summary>
        /// Given an ItemsControl and a specific item in that control's ItemsSource, this method returns the container
        /// that encapsulates that item.
        /// </summary>
        /// <param name="control">The ItemsControl whose ItemContainerGenerator is being retrieved from.</param>
        /// <param name="item">The item to retrieve the container for.</param>
        /// <returns>If control is an ItemsControl and container is found, returns the container dependency object for the item, otherwise returns null.</returns>
        protected virtual DependencyObject GetContainerFromItem(FrameworkElement control, object item)
        {
            ItemsControl itemsControl = control as ItemsControl;
            if (itemsControl != null)
            {
                return itemsControl.ItemContainerGenerator.ContainerFromItem(item);
            }

            return null;
        }

        protected virtual DragVisualProviderState CreateDragVisualProviderState(Point relativeStartPoint, FrameworkElement control, TState state)
        {
            return new DragVisualProviderState(relativeStartPoint,
                                               state.DraggedItems,
                                               state.DraggedItems.OfType<object>().Select(item => GetContainerFromItem(control, item)).OfType<DependencyObject>(),
                                               control);
        }
        protected Type GetItemType(FrameworkElement control)
        {
            return DragDropBehavior.ItemType ?? GetInferredItemType(GetItemsSource(control)) ?? typeof(object);
        }
        #endregion
        #region Event Handlers
        protected virtual void DragDropCompleted(FrameworkElement dropItemsControl, object data, Type itemType, bool wasCanceled)
        {
            TState state = CreateStateForDrop(null, dropItemsControl, data, itemType);

            if (wasCanceled)
            {
                DragDropBehavior.DragDropCanceled(state);
            }
            else
            {
                DragDropBehavior.DragDropCompleted(state);
            }
        }

        protected virtual DragDropEffects DragOver(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            TState state = CreateStateForDrop(dropTarget, dropItemsControl, data, itemType);

            return DragDropBehavior.GetDragDropEffects(state);
        }

        protected virtual void DragLeave(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType) { }

        protected virtual void Drop(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            TState state = CreateStateForDrop(dropTarget, dropItemsControl, data, itemType);

            DragDropBehavior.Drop(state);
        }

        protected virtual TState CreateStateForDrop(FrameworkElement dropTarget, FrameworkElement dropItemsControl, object data, Type itemType)
        {
            IEnumerable items = GetItemsFromDataObject(data, itemType);
            TState state = CreateState(items, dropItemsControl);

            int index = -1;
            if (state.DestinationItemsSource != null && dropTarget != null)
            {
                index = state.DestinationItemsSource.IndexOf(dropTarget.DataContext);
            }
            state.InsertIndex = index;
            return state;
        }

        protected IEnumerable GetItemsFromDataObject(object data, Type itemType)
        {
            object obj = DataObjectHelper.GetData(data, itemType, true);
            IEnumerable list = obj as IEnumerable;
            if (list == null && DataConverter != null && DataConverter.CanConvertTo(itemType))
            {
                list = DataConverter.ConvertTo(data, itemType) as IEnumerable;
            }

            if (list == null && obj != null)
            {
                list = new List<object> { DataObjectHelper.GetData(data, itemType, true) };
            }

            if (list == null)
            {
                return Enumerable.Empty<object>();
            }

            return GetItemsOfType(list, itemType);
        }

        void DragInitialize(object sender, DragInitializeEventArgs e)
        {
            source = FindDragSource(e.OriginalSource as FrameworkElement);
            var state = CreateState(GetDraggedItems(FindDraggedItem(e.OriginalSource as FrameworkElement)), null);
            DragDropBehavior.CoerceDraggedItems(state);
            if (DragDropBehavior.CanStartDrag(state))
            {
                if (DragVisualProvider != null)
                {
                    DragVisualProviderState eventState = CreateDragVisualProviderState(e.RelativeStartPoint, source, state);
                    e.DragVisual = DragVisualProvider.CreateDragVisual(eventState);
                    e.DragVisualOffset = DragVisualProvider.GetDragVisualOffset(eventState);
                    UseDefaultCursors = DragVisualProvider.UseDefaultCursors;
                }
                else
                {
                    UseDefaultCursors = true;
                }

                IDragPayload dragPayload = DragPayload.GetDragPayload(DataConverter);
                dragPayload.SetData(GetItemType(source), state.DraggedItems);

                e.Data = dragPayload;
                e.AllowedEffects = DragDropEffects.All;
            }
            else
            {
                e.Cancel = true;
            }
            e.Handled = true;
        }

        void GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (!UseDefaultCursors)
            {
                e.UseDefaultCursors = UseDefaultCursors;
                e.Handled = true;
            }
        }

        void DragEnter(object sender, DragEventArgs e) { }

        void DragOver(object sender, DragEventArgs e)
        {
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            FrameworkElement dropItemsControl = FindDropItemsControl(originalSource, e.Data);
            e.Effects = DragOver(FindDropTarget(originalSource), dropItemsControl, e.Data, GetItemType(dropItemsControl));
            e.Handled = true;
        }

        void DragLeave(object sender, DragEventArgs e)
        {
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            FrameworkElement dropItemsControl = sender as FrameworkElement;
            DragLeave(FindDropTarget(originalSource), dropItemsControl, e.Data, GetItemType(dropItemsControl));
        }

        void Drop(object sender, DragEventArgs e)
        {
            FrameworkElement originalSource = e.OriginalSource as FrameworkElement;
            FrameworkElement dropItemsControl = FindDropItemsControl(originalSource, e.Data);
            bool isSameControl = source == dropItemsControl;
            if (isSameControl)
            {
                destination = source;
            }

            Drop(FindDropTarget(originalSource), dropItemsControl, e.Data, GetItemType(dropItemsControl));

            // In WPF, the DragDropCompleted event is not fired when dropping on the same control as the drag source.
            // Manually trigger the completion logic in this case.

            if (isSameControl)
            {
                CompleteDrag(e.Data, e.Effects);
            }
            e.Handled = true;
        }

        void DragDropCompleted(object sender, DragDropCompletedEventArgs e)
        {
            if (source != null || destination != null)
            {
                CompleteDrag(e.Data, e.Effects);
            }
        }

        private void CompleteDrag(object data, DragDropEffects effects)
        {
            DragDropCompleted(destination, data, GetItemType(source), effects == DragDropEffects.None);
            source = null;
            destination = null;
        }
        #endregion

        private TState CreateState(IEnumerable draggedItems, FrameworkElement itemsControl)
        {
            TState state = new TState();
            state.IsControlDown = TORBELOR.Windows.Controls.KeyboardModifiers.IsControlDown;
            state.IsShiftDown = TORBELOR.Windows.Controls.KeyboardModifiers.IsShiftDown;
            state.SourceItemsSource = GetItemsSource(source);
            state.DestinationItemsSource = GetItemsSource(itemsControl);
            state.DraggedItems = draggedItems;
            return state;
        }
    }
}

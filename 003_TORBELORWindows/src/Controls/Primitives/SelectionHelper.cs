namespace TORBELOR.Windows.Controls.Primitives
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using TORBELOR.Windows.Controls.Internal;

    /// <summary>
    /// Helper class for changing selection
    /// </summary>
    public class SelectionHelper
    {
        private ISelectionBehavior selectionBehavior;
        // Interface to the selector containing selection host(s) 
        private ISelectorInteraction selector;
        // Class that changes selection
        private SelectionChanger<object> selectionChanger;
        // Action that will be invoked every time selection changes 
        private Action<object, SelectionChangedEventArgs> selectionCallBack;
        // Action that will be invoked after the operation of changing
        // the selection is completed
        private Action executeSelectionCallBack;
        // Function to determine whether queued actions should be executed now 
        private Func<bool> canExecute;
        // Queue for actions that are pending to be executed 
        private Queue<Action> callbacks;

        public SelectionHelper(Func<bool> canExecute,
            ISelectorInteraction selector,
            ISelectionBehavior behavior,
            Action<object, SelectionChangedEventArgs> selectionCallBack)
        {
            this.callbacks = new Queue<Action>();
            this.canExecute = canExecute;
            this.selectionBehavior = behavior;
            this.selector = selector;
            this.selectionCallBack = selectionCallBack;
            this.selectionChanger = new SelectionChanger<object>(this.selector.IsItemSelectable);
            this.selectionChanger.SelectionChanged += SelectionChangerSelectionChanged;
            this.UpdateSelectionBehavior(behavior);
        }

        public bool IsActive { get; internal set; }

        public int SelectedIndex
        {
            get
            {
                return this.selectionChanger.Count != 0 && this.selector.GetItems() is IList
                    ? (this.selector.GetItems() as IList).IndexOf(this.selectionChanger[0])
                    : -1;
            }
        }

        public object SelectedItem
        {
            get
            {
                return this.selectionChanger.Count != 0
                    ? this.selectionChanger[0]
                    : null;
            }
        }

        internal object Anchor { get; private set; }

        /// <summary>
        /// Gets the collection of currently selected items
        /// </summary>
        /// <returns>Collection of currently selected items</returns>
        public IList GetSelectedItems()
        {
            return this.selectionChanger;
        }

        /// <summary>
        /// Updates selection behavior.
        /// </summary>
        /// <param name="behavior">The new selction behavior.</param>
        public void UpdateSelectionBehavior(ISelectionBehavior behavior)
        {
            if (behavior == null)
            {
                return;
            }

            this.selectionBehavior = behavior;
            this.selectionChanger.CanSelectMultiple = this.selectionBehavior.CanSelectMultiple;
        }

        /// <summary>
        /// Changes selection for an item (or its container) after user interaction
        /// </summary>
        /// <param name="item">The item or the container of the item</param>
        /// <param name="mouseState">The mouse button used for the interaction</param>
        public void UpdateSelectionOnUserInteraction(object item, SelectionMouseState mouseState = SelectionMouseState.Left)
        {
            if (this.IsActive)
            {
                return;
            }

            using (new ActiveSelectionScope(this))
            {
                // Here item is container
                if (item is UIElement)
                {
                    item = this.selector.GetDataItem(item as UIElement) ?? item;
                }

                SelectionState selectionState = PrepareForSelection(
                    new List<object>() { item },
                    null,
                    mouseState,
                    false);

                SelectionState result = selectionBehavior.GetItemsForSelectionOnUserInteraction(selectionState);

                PerformSelection(result);
            }
        }

        public void UpdateSelection(UIElement container, bool isSelected)
        {
            this.ExecuteLazy(() =>
            {
                if (this.IsActive)
                {
                    return;
                }

                using (new ActiveSelectionScope(this))
                {
                    // Here item is container
                    object item = this.selector.GetDataItem(container);

                    SelectionState selectionState = this.PrepareForSelection(
                        new List<object>() { item },
                        isSelected,
                        SelectionMouseState.Left,
                        false);

                    SelectionState result = this.selectionBehavior.GetItemsForSelection(selectionState);

                    this.PerformSelection(result);
                }
            });           
        }

        public void AddToSelection(IEnumerable items)
        {
            this.ExecuteLazy(() =>
            {
                if (this.IsActive)
                {
                    return;
                }

                using (new ActiveSelectionScope(this))
                {
                    this.UpdateSelection(items, true);
                }
            });
        }

        public void SelectItems(IEnumerable items)
        {
            this.ExecuteLazy(() =>
            {
                if (this.IsActive)
                {
                    return;
                }                    

                using (new ActiveSelectionScope(this))
                {
                    this.UpdateSelection(items, true, true);
                }
            });
        }

        public void DeselectItems(IEnumerable items)
        {
            this.ExecuteLazy(() =>
            {
                if (this.IsActive)
                {
                    return;
                }

                using (new ActiveSelectionScope(this))
                {
                    this.UpdateSelection(items, false);
                }
            });
        }

        /// <summary>
        /// Clears the current selection
        /// </summary>
        public void ClearSelection()
        {
            this.ExecuteLazy(() =>
            {
                if (!this.IsActive)
                {
                    using (new ActiveSelectionScope(this))
                    {
                        this.selectionChanger.Clear();
                    }
                }
                else
                {
                    this.selectionChanger.Clear();
                }
            });
        }

        /// <summary>
        /// Resume execution of pending actions.
        /// </summary>
        public bool ResumeExecution()
        {
            if (this.canExecute())
            {
                while (this.callbacks.Count != 0)
                {
                    this.callbacks.Dequeue()();
                }

                return true;
            }

            return false;
        }

        internal void TryClearAnchor(IList items)
        {
            if (items.Contains(this.Anchor))
            {
                this.Anchor = null;
            }
        }

        internal SelectionState PrepareForSelection(IEnumerable items,
            bool? isSelected,
            SelectionMouseState mouseState,
            bool clearPreviousSelectedItems)
        {
            SelectionState state = new SelectionState(() => this.selector.GetItems()) { Anchor = this.Anchor };
            state.MouseState = mouseState;
            state.CurrentItemsState = isSelected;
            state.ClearPreviousSelectedItems = clearPreviousSelectedItems;

            SetPreviousItems(this.GetSelectedItems(), state);

            if (items != null)
            {
                SetItemsForSelection(items, state);
            }

            return state;
        }

        internal void RestoreAnchor(SelectionState state)
        {
            this.Anchor = state.Anchor;
            state.Anchor = null;
        }

        internal void TryExecuteSelectionCallBack()
        {
            if (this.executeSelectionCallBack != null)
            {
                this.executeSelectionCallBack();
            }
        }

        private static void SetItemsForSelection(IEnumerable items, SelectionState selectionState)
        {
            selectionState.ItemsForSelection.Clear();
            foreach (var item in items)
            {
                selectionState.ItemsForSelection.Add(item);
            }
        }

        private static void SetPreviousItems(IList items, SelectionState selectionState)
        {
            selectionState.PreviousSelectedItems.Clear();
            foreach (var item in items)
            {
                selectionState.PreviousSelectedItems.Add(item);
            }
        }

        private void ExecuteLazy(Action action)
        {
            if (!this.canExecute())
            {
                callbacks.Enqueue(action);
                return;
            }

            action();
        }

        private void UpdateSelection(IEnumerable items, bool isSelected, bool clearPreviousSelectedItems = false)
        {
            SelectionState selectionState = PrepareForSelection(items, isSelected, SelectionMouseState.Left, clearPreviousSelectedItems);

            SelectionState result = this.selectionBehavior.GetItemsForSelection(selectionState);
            this.PerformSelection(result);
        }

        private void PerformSelection(SelectionState state)
        {
            if (this.selectionChanger.IsActive || state.ItemsForSelection.Count == 0)
            {
                return;
            }

            using (this.selectionChanger.BeginChangeSelection())
            {
                this.PerformSelection(
                    state.ItemsForSelection.ToList(),
                    state.CurrentItemsState ?? true,
                    state.ClearPreviousSelectedItems);
            }

            RestoreAnchor(state);
        }

        private void PerformSelection(IList items, bool isSelected, bool clearPreviousSelectedItems)
        {
            if (clearPreviousSelectedItems)
            {
                this.ClearSelection();
            }

            foreach (var item in items)
            {
                this.UpdateItemState(item, isSelected);
            }
        }

        private void UpdateItemState(object item, bool isSelectedState)
        {
            if (!isSelectedState)
            {
                this.selectionChanger.Remove(item);
                return;
            }

            this.selectionChanger.Add(item);
        }

        private void SelectionChangerSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.selectionCallBack == null)
            {
                return;
            }

            if (!this.IsActive)
            {
                this.selectionCallBack(sender, e);
                return;
            }

            this.executeSelectionCallBack = () =>
                {
                    this.executeSelectionCallBack = null;
                    this.selectionCallBack(sender, e);
                };
        }
    }
}

/*
 * Keeps the list of selected data items for a selection control and mirrors it into an
 * ISelectorInternal and into the current item of a DataItemCollection. Most changes run as a
 * batch: BeginSelection snapshots the selected list and empties the pending select and unselect
 * lists, the Schedule methods fill those lists, and EndSelection applies the delta, lets the
 * selector veto it, then either updates containers and public properties and raises
 * SelectionChanged, or rolls back. ChangeInProgress marks an open batch, and while it is set the
 * guarded entry points and the selector's SelectedItems events return early.
 * SyncingSelectionAndCurrency stops selection-to-currency syncing and currency-to-selection
 * syncing from triggering each other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace TORBELOR.Windows.Data.Selection
{
    internal class ItemSelectionHandler
    {
        #region Private fields
        #region Main collections
        /// <summary>
        /// Pending additions for the open batch; ScheduleForSelection and ScheduleForDeselection
        /// keep an item from sitting in both this list and itemsToUnselect.
        /// </summary>
        private InternalSelectionItemsStorage itemsToSelect = new InternalSelectionItemsStorage();
        private InternalSelectionItemsStorage itemsToUnselect = new InternalSelectionItemsStorage();
        /// <summary>
        /// Committed selection in selection order, with index 0 being InternalSelectedItem.
        /// CreateDeltaSelectionChange changes it before the selector approves a batch, so on
        /// refusal it is replaced by oldInternalSelectedItems.
        /// </summary>
        private InternalSelectionItemsStorage internalSelectedItems = new InternalSelectionItemsStorage();
        #endregion

        #region Selection containers
        private DataItemCollection itemCollection;
        /// <summary>
        /// Snapshot taken by BeginSelection and set to null by Cleanup; CancelSelectionChange
        /// restores it.
        /// </summary>
        private InternalSelectionItemsStorage oldInternalSelectedItems;
        private SelectionMode selectionMode;
        private ISelectorInternal selector;
        #endregion

        /// <summary>
        /// Read by the ItemCollection setter, so the constructor assigns it before ItemCollection;
        /// when false the collection's events are not subscribed, and HandleItemsChanged and
        /// HandleCurrentItemChanged can be called instead.
        /// </summary>
        private bool handleChanges;
        #endregion

        #region Public Properties

        protected InternalSelectionItemsStorage InternalSelectedItems
        {
            get { return internalSelectedItems; }
        }

        public object InternalSelectedItem
        {
            // Null when nothing is selected.
            get { return (internalSelectedItems.Count != 0) ? internalSelectedItems[0] : null; }
        }

        internal object InternalCurrentItem { get; private set; }

        #endregion

        #region Internal properties

        /// <summary>
        /// Fixed end of range selection. Single selection and toggles set it, removal of its item
        /// clears it, and EnsureSelectionAnchor replaces it with the first collection item when it
        /// is missing or gone.
        /// </summary>
        internal object SelectionAnchor { get; set; }

        internal ISelectorInternal Selector
        {
            get { return selector; }
            // Detaches the SelectedItems handler from the previous selector before attaching to
            // the new one, so edits to the old selector's list no longer reach this handler.
            set
            {
                if (selector != null)
                {
                    selector.SelectedItems.CollectionChanged -= SelectedItems_CollectionChanged;
                }

                selector = value;
                if (selector != null)
                {
                    SubscribeForEvents(selector);
                }
            }
        }

        private void SubscribeForEvents(ISelectorInternal newSelector)
        {
            if (newSelector != null)
            {
                newSelector.SelectedItems.CollectionChanged += SelectedItems_CollectionChanged;
            }
        }

        internal DataItemCollection ItemCollection
        {
            get => itemCollection;
            // Unhooks the old collection's events, then subscribes to the new one (only when
            // handleChanges is set) and reads its current item.
            set
            {
                if (itemCollection != null)
                {
                    itemCollection.CollectionChanged -= this.CollectionView_CollectionChanged;
                    itemCollection.CurrentChanged -= this.CollectionView_CurrentChanged;
                }

                itemCollection = value;

                if (itemCollection != null)
                {
                    SubscribeForChangesIfNeeded(itemCollection);
                    InitializeCurrentItem();
                }
            }
        }

        private void SubscribeForChangesIfNeeded(DataItemCollection newCollection)
        {
            if (handleChanges && newCollection != null)
            {
                newCollection.CollectionChanged += CollectionView_CollectionChanged;
                newCollection.CurrentChanged += CollectionView_CurrentChanged;
            }
        }

        /// <summary>
        /// True for both Multiple and Extended; SelectAll and Select do nothing otherwise.
        /// </summary>
        public bool CanMultipleSelect => selectionMode != SelectionMode.Single;

        public bool HasSelectedItems => (internalSelectedItems.Count > 0);

        #endregion

        #region Handle collection views events

        private void CollectionView_CurrentChanged(object sender, EventArgs e)
        {
            this.HandleCurrentItemChanged();
        }

        /// <summary>
        /// Returns early while the view is loading or when the current item has not changed. The
        /// new current item is stored with ChangeInProgress set, so a SetCurrentItem call made
        /// during the push only resyncs. After that the current item becomes the only selection if
        /// the selector syncs with currency.
        /// </summary>
        public void HandleCurrentItemChanged()
        {
            if (!GetCanViewProcessRequests())
            {
                return;
            }

            if (!GetShouldUpdateCurrentItem(ItemCollection.CurrentItem))
            {
                return;
            }

            this.ChangeInProgress = true;
            this.SetCurrentItemCore(ItemCollection.CurrentItem);
            this.SynchronizePublicCurrentItem();
            this.ChangeInProgress = false;

            this.TrySyncSelectedWithCurrent();
        }

        /// <summary>
        /// Only Remove and Reset are handled from subscribed events; other actions fall through,
        /// whereas HandleItemsChanged treats Add like Reset.
        /// </summary>
        public void CollectionView_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    this.HandleItemsRemoved(e.OldItems);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    HandleItemsReset();
                    break;
            }
        }

        public void HandleItemsChanged(NotifyCollectionChangedEventArgs itemsChangedArguments)
        {
            switch (itemsChangedArguments.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    this.HandleItemsRemoved(itemsChangedArguments.OldItems);
                    break;
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Reset:
                    HandleItemsReset();
                    break;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The chained constructor sets ItemCollection before Selector, so InitializeCurrentItem
        /// there does not touch the selector; a null selector throws after that setup.
        /// </summary>
        public ItemSelectionHandler(DataItemCollection collectionView, ISelectorInternal selector, bool handleChanges) : this(collectionView, handleChanges)
        {
            if (selector != null)
            {
                this.Selector = selector;
            }
            else
            {
                throw new ArgumentNullException("selector", "Selector cannot be null!");
            }
        }

        /// <summary>
        /// Throws on a null view. handleChanges is stored before ItemCollection because its setter
        /// reads the flag.
        /// </summary>
        public ItemSelectionHandler(DataItemCollection collectionView, bool handleChanges)
        {
            if (collectionView == null)
            {
                throw new ArgumentNullException("collectionView", "CollectionView cannot be null!");
            }

            this.handleChanges = handleChanges;
            this.ItemCollection = collectionView;

            itemsToSelect = new InternalSelectionItemsStorage();
            itemsToUnselect = new InternalSelectionItemsStorage();
        }

        #region C`tor overloads

        public ItemSelectionHandler(DataItemCollection collectionView, ISelectorInternal selector) : this(collectionView, selector, true)
        {
        }

        public ItemSelectionHandler(DataItemCollection collectionView) : this(collectionView, true)
        {
        }

        #endregion
        #endregion

        #region Selection properties

        internal bool ChangeInProgress { get; set; }

        internal bool SyncingSelectionAndCurrency { get; private set; }

        internal SelectionMode SelectionMode
        {
            get { return this.selectionMode; }
            // A real mode change prunes the selection: switching to Single keeps only the last
            // selected item. For example, with [a, b, c] selected and the mode set to Single, a
            // and b are deselected in one batch.
            set
            {
                SelectionMode oldMode = this.selectionMode;
                this.selectionMode = value;

                if (oldMode != this.selectionMode)
                {
                    this.ToggleMultipleSelect();
                }
            }
        }

        #endregion

        #region Selection managment methods

        /// <summary>
        /// ChangeInProgress is raised so that selection calls made meanwhile are ignored; the
        /// public CurrentItem is pushed only when a selector is attached.
        /// </summary>
        internal void InitializeCurrentItem()
        {
            this.ChangeInProgress = true;

            if (ItemCollection != null)
            {
                SetCurrentItemCore(ItemCollection.CurrentItem);
            }

            if (this.Selector != null)
            {
                SynchronizePublicCurrentItem();
            }

            this.ChangeInProgress = false;
        }

        /// <summary>
        /// The anchor is compared by reference. Every removed item is scheduled for deselection;
        /// ScheduleForDeselection skips items that were not selected, so the batch can end up
        /// empty.
        /// </summary>
        private void HandleItemsRemoved(IEnumerable removedItems)
        {
            BeginSelection();
            object selectionAnchor = this.SelectionAnchor;

            foreach (var item in removedItems)
            {
                if ((selectionAnchor != null) && selectionAnchor == item)
                {
                    this.SelectionAnchor = null;
                }

                ScheduleForDeselection(item);
            }

            EndSelection();
        }

        /// <summary>
        /// Resolves conflict between Current and Selection.
        /// Method should be called when ICollectionView is changed.
        /// </summary>
        private void HandleItemsReset()
        {
            // When currency sync applies and the current item has changed, the current item wins
            // and becomes the only selection; otherwise selected items that left the view are
            // deselected.
            if (!GetCanViewProcessRequests())
            {
                return;
            }

            if (GetShouldSyncCurrentWithSelected(ItemCollection.CurrentItem))
            {
                UpdateCurrencyOnReset();
            }
            else
            {
                DeselectAllNonExistentItems();
            }
        }

        private void UpdateCurrencyOnReset()
        {
            this.ChangeInProgress = true;
            this.SetCurrentItemCore(ItemCollection.CurrentItem);
            this.SynchronizePublicCurrentItem();
            this.ChangeInProgress = false;

            this.SyncSelectedWithCurrent();
        }

        private void DeselectAllNonExistentItems()
        {
            if (internalSelectedItems.Count == 0)
            {
                return;
            }

            BeginSelection();
            ScheduleForDeselectionAllNonExistentItems();
            EndSelection();
        }

        /// <summary>
        /// Works in two passes: the first collects selected items that the view's IndexOf still
        /// finds, and the second schedules every other selected item for deselection. Scheduling
        /// does not modify internalSelectedItems, so enumerating it here is stable.
        /// </summary>
        private void ScheduleForDeselectionAllNonExistentItems()
        {
            InternalSelectionItemsStorage selectedItems = new InternalSelectionItemsStorage();

            foreach (object item in internalSelectedItems)
            {
                //store the selected items that exist in the collection view
                if (this.ItemCollection.CollectionView.IndexOf(item) > -1)
                {
                    selectedItems.Add(item);
                }
            }

            foreach (object item in internalSelectedItems)
            {
                //unselect the selected items that don't exist in the collection view
                if (!selectedItems.Contains(item))
                {
                    ScheduleForDeselection(item);
                }
            }
        }

        /// <summary>
        /// Ignored while a batch is open, like the other guarded entry points.
        /// </summary>
        internal void DeselectItem(object item)
        {
            if (ChangeInProgress)
            {
                return;
            }

            BeginSelection();
            ScheduleForDeselection(item);
            EndSelection();
        }

        /// <summary>
        /// Dispatches on the mode; only one branch matches because the mode holds a single value.
        /// Calls made during an open batch are dropped.
        /// </summary>
        public void PerformSelection(object item, SelectionModificationOptions options)
        {
            if (ChangeInProgress)
            {
                return;
            }

            BeginSelection();

            if (SelectionMode == SelectionMode.Single)
            {
                PerformSingleSelection(item, options);
            }

            if (SelectionMode == SelectionMode.Extended)
            {
                PerformExtendedSelection(item, options);
            }

            if (SelectionMode == SelectionMode.Multiple)
            {
                PerformMultipleSelection(item);
            }

            EndSelection();
        }

        /// <summary>
        /// If the item is not selected, it becomes the only selection. If it is already selected,
        /// MinimallyModify deselects it, None deselects all the others, and Extend alone changes
        /// nothing. The anchor moves to the item in every case. For example, with {a, b} selected
        /// and item b passed with None, a is scheduled out and b stays.
        /// </summary>
        private void PerformSingleSelection(object item, SelectionModificationOptions options)
        {
            if (!this.internalSelectedItems.Contains(item))
            {
                ScheduleForSelection(item);
                // Only the pending lists change while internalSelectedItems is enumerated here;
                // the new item is not in that list, so its pending selection stays.
                ScheduleForDeselection(internalSelectedItems);
            }
            else
            {
                if (options.MinimallyModify)
                {
                    ScheduleForDeselection(item);
                }

                if (options == SelectionModificationOptions.None)
                {
                    UnSelectAllRecordsButThis(item);
                }
            }

            SelectionAnchor = item;
        }

        /// <summary>
        /// Null is ignored. With both flags, the range from the anchor to the item is added to the
        /// existing selection. MinimallyModify alone toggles one item, Extend alone replaces the
        /// selection with that range, and no flags behaves like single selection.
        /// </summary>
        private void PerformExtendedSelection(object item, SelectionModificationOptions options)
        {
            if (item == null)
            {
                return;
            }

            if (options == SelectionModificationOptions.MinimallyModifyAndExtend)
            {
                SelectRange(item, false);
            }

            if (options == SelectionModificationOptions.MinimallyModifyOnly)
            {
                SelectItem(item, options);
            }

            if (options == SelectionModificationOptions.ExtendOnly)
            {
                SelectRange(item, true);
            }

            if (options == SelectionModificationOptions.None)
            {
                PerformSingleSelection(item, SelectionModificationOptions.None);
            }
        }

        private void PerformMultipleSelection(object item)
        {
            ToggleSelectItem(item);
        }

        /// <summary>
        /// Performs selection of the given item
        /// </summary>
        /// <param name="item">Item to be selected</param>
        public void PerformSelection(object item)
        {
            if (this.ChangeInProgress)
            {
                return;
            }

            BeginSelection();

            // In Single mode the others are deselected only when the item was newly scheduled; if
            // it was already selected, ScheduleForSelection returns false and the rest stay
            // selected.
            if (ScheduleForSelection(item))
            {
                if (this.SelectionMode == SelectionMode.Single)
                {
                    UnSelectAllRecordsButThis(item);
                }
            }

            EndSelection();
        }

        private void ToggleSelectItem(object item)
        {
            if (internalSelectedItems.Contains(item))
            {
                ScheduleForDeselection(item);
            }
            else
            {
                ScheduleForSelection(item);
            }
        }

        /// <summary>
        /// Clears all selections.
        /// </summary>
        internal void ClearSelection()
        {
            BeginSelection();

            foreach (object item in this.internalSelectedItems)
            {
                ScheduleForDeselection(item);
            }

            EndSelection();
        }

        internal void ResetSelection()
        {
            // Clears the selection without a batch: containers get no SetIsSelected calls, the
            // selector cannot veto, and no SelectionChanged is raised; only SelectedItem and
            // SelectedItems are resynced.
            this.ChangeInProgress = true;

            this.SelectionAnchor = null;
            this.internalSelectedItems.Clear();
            this.SynchronizePublicProperties();
            this.ChangeInProgress = false;
        }

        /// <summary>
        /// If the current SelectionAnchor is null or not valid then sets it to the first item in the Items collection.
        /// </summary>
        private void EnsureSelectionAnchor()
        {
            // An anchor that is null or no longer found falls back to index 0 of the collection.
            if ((SelectionAnchor == null) || !ItemExists(SelectionAnchor))
            {
                SelectionAnchor = itemCollection[0];
            }
        }

        /// <summary>
        /// Checks weather the passed item exists in the items collection
        /// </summary>
        /// <param name="item"></param>
        /// <returns>True if the item is in the collection, False otherwise</returns>
        private bool ItemExists(object item)
        {
            return itemCollection.IndexOf(item) >= 0;
        }

        private void SelectRange(object actionItem, bool cleanCurrentSelection)
        {
            EnsureSelectionAnchor();

            // With Extend alone, the current selection is queued out first, and MultiSelect's
            // ScheduleForSelection then pulls range items back out of itemsToUnselect. For
            // example, with b and c selected, anchor a at index 0 and action item c at index 2: b
            // and c are queued out, then the range a, b, c queues a for selection and cancels the
            // removal of b and c, so only a is added.
            if (cleanCurrentSelection)
            {
                ClearAllSelectedItems();
            }

            MultiSelect(actionItem);
        }

        private void MultiSelect(object actionItem)
        {
            int anchorIndex;
            int actionItemIndex;

            actionItemIndex = ItemCollection.IndexOf(actionItem);

            if (actionItemIndex >= 0)
            {
                anchorIndex = ItemCollection.IndexOf(SelectionAnchor);

                int i = 0;
                int itemIndex = anchorIndex;
                // Walks inclusively from the anchor toward the action item. For example, with
                // anchor 5 and action item 2 the step is -1 and i runs 0 to 3, selecting indices
                // 5, 4, 3 and 2. An action item that is not in the collection does nothing.
                int itemIndexStep = (anchorIndex > actionItemIndex) ? -1 : +1;

                while (i <= Math.Abs(anchorIndex - actionItemIndex))
                {
                    object item = ItemCollection[itemIndex];
                    ScheduleForSelection(item);
                    itemIndex = itemIndex + itemIndexStep;
                    i++;
                }
            }
        }

        /// <summary>
        /// Toggles the item when MinimallyModify is set and otherwise only adds it; the anchor
        /// follows the item.
        /// </summary>
        private void SelectItem(object itemToSelect, SelectionModificationOptions options)
        {
            if (!internalSelectedItems.Contains(itemToSelect))
            {
                ScheduleForSelection(itemToSelect);
            }
            else if (options.MinimallyModify)
            {
                ScheduleForDeselection(itemToSelect);
            }

            SelectionAnchor = itemToSelect;
        }

        /// <summary>
        /// Acts only when the item is not already selected, and then makes it the only selection;
        /// if it is already selected, other selected items are left as they are.
        /// </summary>
        public void MakeSingleSelection(object item)
        {
            if (ChangeInProgress)
            {
                return;
            }

            BeginSelection();
            if (!internalSelectedItems.Contains(item))
            {
                ScheduleForSelection(item);
                ScheduleForDeselection(internalSelectedItems);
            }
            EndSelection();
        }

        #endregion

        #region PartialSelection managment method

        internal void SuspendSelectionHandling()
        {
            // While set, the guarded entry points and the SelectedItems handler return early until
            // ResumeSelectionHandling.
            this.ChangeInProgress = true;
        }

        internal void ResumeSelectionHandling()
        {
            this.ChangeInProgress = false;
        }

        /// <summary>
        /// Prepares the selection so that the changes can be scheduled.
        /// </summary>
        internal void BeginSelection()
        {
            this.ChangeInProgress = true;
            this.ClearSelectionChange();

            // Copy of the committed list, restored if the selector rejects the batch.
            this.oldInternalSelectedItems = new InternalSelectionItemsStorage(internalSelectedItems);
        }

        private void ClearSelectionChange()
        {
            this.itemsToUnselect.Clear();
            this.itemsToSelect.Clear();
        }

        /// <summary>
        /// Cancels current selection no metter the pending selection.
        /// </summary>
        internal void CancelSelection()
        {
            // No restore is needed because a batch changes internalSelectedItems only inside
            // EndSelection.
            this.ChangeInProgress = false;
            ClearSelectionChange();
        }

        #endregion

        #region Helper methods

        private bool GetCanViewProcessRequests()
        {
            if (ItemCollection == null)
            {
                return false;
            }

            // While the view is loading, no delta is computed, so pending changes are dropped
            // instead of applied.
            return !ItemCollection.IsLoading;
        }

        #endregion

        #region EndSelection

        /// <summary>
        /// Initializes effective selection change and commits it if it is not empty.
        /// </summary>
        internal void EndSelection()
        {
            // While loading, the change comes back empty, so the empty path discards the pending
            // lists and the selection stays as it was.
            ItemSelectionChange effectiveChange = this.GetEffectiveSelectionChange();
            
            if (effectiveChange.HasChanges)
            {
                EndPendingSelection(effectiveChange);
            }
            else
            {
                EndEmptySelection();
            }
        }

        private void EndEmptySelection()
        {
            SynchronizePublicPropertiesAndCleanUp();
        }

        private void EndPendingSelection(ItemSelectionChange pendingSelection)
        {
            if (RequestSelectionChange(pendingSelection))
            {
                EndAllowedSelection(pendingSelection);
            }
            else
            {
                EndCancelledSelection(pendingSelection);
            }
        }

        private ItemSelectionChange GetEffectiveSelectionChange()
        {
            ItemSelectionChange selectionChange = new ItemSelectionChange();
            if (GetCanViewProcessRequests())
            {
                // This writes the new list into internalSelectedItems before
                // RequestSelectionChange is asked.
                CreateDeltaSelectionChange(selectionChange);
            }
            return selectionChange;
        }

        private void EndCancelledSelection(ItemSelectionChange selectionChange)
        {
            this.CancelSelectionChange(selectionChange);
            SynchronizePublicPropertiesAndCleanUp();
        }

        private void EndAllowedSelection(ItemSelectionChange selectionChange)
        {
            this.ProcessSelectionChange(selectionChange);
            SynchronizePublicPropertiesAndCleanUp();
            // Public properties are synced and ChangeInProgress is cleared before SelectionChanged
            // is raised, so handlers see a consistent SelectedItems and can start new selection
            // calls.
            RaiseSelectionChangedAndSyncCurrentWithSelectedIfNeeded(selectionChange);
        }

        private void SynchronizePublicPropertiesAndCleanUp()
        {
            SynchronizePublicProperties();
            Cleanup();
            ChangeInProgress = false;
        }

        private void CancelSelectionChange(ItemSelectionChange selectionChange)
        {
            // Puts back the pre-batch list. The selector's SelectedItems is emptied while
            // ChangeInProgress is still set, so SelectedItems_CollectionChanged ignores it, and
            // SynchronizePublicPropertiesAndCleanUp then refills it from the restored list.
            this.internalSelectedItems = this.oldInternalSelectedItems;
            if (this.Selector != null)
            {
                this.Selector.SelectedItems.Clear();
            }

            this.UpdateContainerSelectionState(selectionChange.Reverse());
        }

        private void ProcessSelectionChange(ItemSelectionChange selectionChange)
        {
            UpdateContainerSelectionState(selectionChange);
        }

        protected virtual void UpdateContainerSelectionState(ItemSelectionChange selectionChange)
        {
            this.SetSelectionState(selectionChange.SelectedItems, true);
            this.SetSelectionState(selectionChange.UnselectedItems, false);
        }

        private bool RequestSelectionChange(ItemSelectionChange selectionChange)
        {
            // Without a selector every batch is allowed.
            return this.Selector == null || this.Selector.RequestSelectionChange(selectionChange);
        }

        private void RaiseSelectionChangedAndSyncCurrentWithSelectedIfNeeded(ItemSelectionChange selectionChange)
        {
            if (selectionChange.HasChanges)
            {
                this.TrySyncCurrentWithSelected();
                this.RaiseSelectionChanged(selectionChange);
            }
        }

        #endregion

        #region Current <-> Selection synchronization

        internal void TrySyncCurrentWithSelected()
        {
            // Skipped when the view is loading, when sync is off, or while a sync is already
            // running.
            if (GetCanViewProcessRequests() && GetShouldSyncCurrentWithSelected() && !SyncingSelectionAndCurrency)
            {
                this.SyncCurrentWithSelected();
            }
        }

        private void SyncCurrentWithSelected()
        {
            this.SyncingSelectionAndCurrency = true;

            // An empty selection moves the view to position -1, meaning no current item; otherwise
            // the first selected item becomes current.
            if (internalSelectedItems.Count == 0)
            {
                ItemCollection.MoveCurrentToPosition(-1);
            }
            else
            {
                ItemCollection.MoveCurrentTo(InternalSelectedItem);
            }

            this.SyncingSelectionAndCurrency = false;
        }

        internal bool TrySyncSelectedWithCurrent()
        {
            if (!GetShouldSyncCurrentWithSelected() || SyncingSelectionAndCurrency)
            {
                return false;
            }

            SyncSelectedWithCurrent();
            return true;
        }

        private void SyncSelectedWithCurrent()
        {
            // The flag stays set through SelectJustOneItem, so the TrySyncCurrentWithSelected
            // reached from its EndSelection returns without moving currency back.
            // SelectJustOneItem itself does nothing if a batch is already open.
            SyncingSelectionAndCurrency = true;
            SelectJustOneItem(this.InternalCurrentItem);
            SyncingSelectionAndCurrency = false;
        }

        internal bool GetShouldSyncCurrentWithSelected()
        {
            if ((ItemCollection == null) || (Selector == null))
            {
                return false;
            }

            // When IsSynchronizedWithCurrentItem is unset, sync happens only if the source
            // collection is an ICollectionView; when it is set, sync needs it to be true and the
            // virtual ShouldSyncCurrentWithSelected to agree.
            if (!Selector.IsSynchronizedWithCurrentItem.HasValue)
            {
                return ItemCollection.IsSourceCollectionOfType<ICollectionView>();
            }
            else
            {
                return ((bool)Selector.IsSynchronizedWithCurrentItem) && ShouldSyncCurrentWithSelected();
            }
        }

        internal bool GetShouldSyncCurrentWithSelected(object newCurrentItem)
        {
            return (GetShouldSyncCurrentWithSelected() && ShouldSyncCurrentWithSelected() && GetShouldUpdateCurrentItem(newCurrentItem));
        }

        internal virtual bool ShouldSyncCurrentWithSelected()
        {
            return true;
        }

        internal bool GetShouldUpdateCurrentItem(object newCurrentItem)
        {
            // Reference comparison, since both operands are typed object.
            return (newCurrentItem != this.InternalCurrentItem);
        }

        internal void SetCurrentItem(object item)
        {
            // During a batch or while loading, the selector's CurrentItem is reset to the internal
            // value instead of moving the view.
            if (ChangeInProgress || !GetCanViewProcessRequests())
            {
                this.SynchronizePublicCurrentItem();
                return;
            }

            ItemCollection.MoveCurrentTo(item);
        }

        private void SetCurrentItemCore(object item)
        {
            if (InternalCurrentItem == item || !GetCanViewProcessRequests())
            {
                return;
            }

            // IsCurrent is cleared on the old item before the new one is marked, so the flag moves
            // from one item to the other.
            if (InternalCurrentItem != null && Selector != null)
            {
                Selector.SetIsCurrent(InternalCurrentItem, false);
            }

            InternalCurrentItem = item;

            if (InternalCurrentItem != null && Selector != null)
            {
                Selector.SetIsCurrent(InternalCurrentItem, true);
            }
        }

        #endregion

        #region Synchronize with public properties

        private void SynchronizePublicSelectedItem()
        {
            if (Selector == null)
            {
                return;
            }

            if (this.Selector.SelectedItem != this.InternalSelectedItem)
            {
                this.Selector.SelectedItem = this.InternalSelectedItem;
            }
        }

        private void SynchronizePublicCurrentItem()
        {
            if (Selector != null)
            {
                if (this.Selector.CurrentItem != this.InternalCurrentItem)
                {
                    this.Selector.CurrentItem = this.InternalCurrentItem;
                } 
            }
        }

        /// <summary>
        /// Synchronize public properties with the internal storages.
        /// </summary>
        private void SynchronizePublicProperties()
        {
            SynchronizePublicSelectedItem();
            SynchronizePublicSelectedItems();
        }

        private void SynchronizePublicSelectedItems()
        {
            if (Selector == null)
            {
                return;
            }
            
            InternalSelectionItemsStorage trackingList = new InternalSelectionItemsStorage(internalSelectedItems.Count);
            
            if(this.selector.SelectedItems.Count > 0)
            {
                // Iterates backward so RemoveAt does not shift entries not yet visited. Entries
                // that are not internally selected, or that repeat an item already kept, are
                // removed, and missing internal items are then appended. For example, public [x,
                // a, a] with internal [a, b]: index 2 a is kept, index 1 a is removed as a repeat,
                // index 0 x is removed, then b is added, giving [a, b].
                for(int i = Selector.SelectedItems.Count - 1; i >= 0; i--)
                {
                    object item = Selector.SelectedItems[i];
                    if(this.internalSelectedItems.Contains(item) && !trackingList.Contains(item))
                    {
                        trackingList.Add(item);                    
                    }
                    else
                    {
                        Selector.SelectedItems.RemoveAt(i);
                    }
                }
            }

            foreach(var item in internalSelectedItems)
            {
                if(!trackingList.Contains(item))
                { 
                    Selector.SelectedItems.Add(item);
                }
            }
        }

        #endregion

        #region Selection change methods

        /// <summary>
        /// Contains is checked first, so only items that really were selected reach
        /// UnselectedItems; additions go to the end, keeping selection order.
        /// </summary>
        private void CreateDeltaSelectionChangeSimple(ItemSelectionChange selectionChange)
        {
            foreach (object item in itemsToUnselect)
            {
                if (internalSelectedItems.Contains(item))
                {
                    internalSelectedItems.Remove(item);
                    selectionChange.UnselectedItems.Add(item);
                }
            }

            foreach (object itemToSelect in this.itemsToSelect)
            {
                if (!internalSelectedItems.Contains(itemToSelect))
                {
                    internalSelectedItems.Add(itemToSelect);
                    selectionChange.SelectedItems.Add(itemToSelect);
                }
            }
        }

        private void CreateDeltaSelectionChangeRecreate(ItemSelectionChange selectionChange)
        {
            InternalSelectionItemsStorage newList = new InternalSelectionItemsStorage();
            foreach (object item in internalSelectedItems)
            {
                if (!itemsToUnselect.Contains(item))
                {
                    newList.Add(item);
                }
                else
                {
                    selectionChange.UnselectedItems.Add(item);
                }
            }

            internalSelectedItems = newList;

            foreach (object itemToSelect in this.itemsToSelect)
            {
                if (!internalSelectedItems.Contains(itemToSelect))
                {
                    internalSelectedItems.Add(itemToSelect);
                    selectionChange.SelectedItems.Add(itemToSelect);
                }
            }
        }

        private void CreateDeltaSelectionChange(ItemSelectionChange selectionChange)
        {
            // With 500 or more pending deselections the selected list is rebuilt in one pass
            // instead of calling Remove per item. The resulting selected list is the same; only
            // the order of UnselectedItems can differ.
            if (itemsToUnselect.Count >= 500)
            {
                CreateDeltaSelectionChangeRecreate(selectionChange);
            }
            else
            {
                CreateDeltaSelectionChangeSimple(selectionChange);
            }
        }

        private void SetIsSelected(object item, bool isSelected)
        {
            if (Selector == null)
            {
                return;
            }

            Selector.SetIsSelected(item, isSelected);
        }

        #endregion

        #region RaiseEvents

        internal void RaiseSelectionChanged(ItemSelectionChange selectionChange)
        {
            if (Selector == null)
            {
                return;
            }

            Selector.RaiseSelectionChangedEvent(selectionChange);
        }

        internal void Cleanup()
        {
            if (itemsToSelect.Count > 0)
            {
                this.itemsToSelect.Clear();
            }

            if (itemsToUnselect.Count > 0)
            {
                this.itemsToUnselect.Clear();
            }

            this.oldInternalSelectedItems = null;
        }

        #endregion

        #region Selector selected items changes
        /// <summary>
        /// Mirrors edits made directly to the selector's SelectedItems, and only the first entry of
        /// NewItems or OldItems is used. Events raised while ChangeInProgress is set, such as those
        /// from SynchronizePublicSelectedItems inside a batch, are ignored.
        /// </summary>
        void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            if (ChangeInProgress == true) return;

            this.BeginSelection();

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.ScheduleForSelection(e.NewItems[0]);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    this.ScheduleForDeselection(e.OldItems[0]);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // ClearSelection opens and commits its own batch that deselects everything;
                    // the outer EndSelection then finds nothing pending.
                    this.ClearSelection();
                    break;
            }

            this.EndSelection();
        }

        #endregion
        #region Temporary Methods

        private void UnselectAllButLast()
        {
            // Acts only in Single mode and keeps the last element of the selected list; with zero
            // or one item the loop does nothing.
            if (SelectionMode == SelectionMode.Single)
            {
                BeginSelection();

                for (int i = 0; i < this.internalSelectedItems.Count - 1; i++)
                {
                    ScheduleForDeselection(internalSelectedItems[i]);
                }

                EndSelection();
            }
        }

        /// <summary>
        /// Adds directly to itemsToUnselect, skipping ScheduleForDeselection's checks; SelectRange
        /// calls it inside a batch whose pending lists start empty.
        /// </summary>
        private void ClearAllSelectedItems()
        {
            foreach (object item in internalSelectedItems)
            {
                itemsToUnselect.Add(item);
            }
        }

        private void ToggleMultipleSelect()
        {
            UnselectAllButLast();
        }
        #endregion

        #region Virtualization support methods
        /// <summary>
        /// Unselect all records expect the given record
        /// </summary>
        /// <param name="item">Item to keep selected</param>
        internal void SelectJustOneItem(object item)
        {
            // Skipped during an open batch; otherwise the item becomes the only selection, as with
            // a plain single selection.
            if (this.ChangeInProgress)
            {
                return;
            }

            BeginSelection();
            PerformSingleSelection(item, SelectionModificationOptions.None);
            EndSelection();
        }

        private void UnSelectAllRecordsButThis(object itemToKeepSelected)
        {
            foreach (object item in internalSelectedItems)
            {
                // Uses object.Equals, so an equal but distinct instance is kept as well.
                if (!object.Equals(itemToKeepSelected, item))
                {
                    ScheduleForDeselection(item);
                }
            }
        }

        /// <summary>
        /// Selects all the items.
        /// </summary>
        internal void SelectAll()
        {
            // Only in Multiple or Extended mode; UnselectAll and Unselect below have no such
            // check.
            if (CanMultipleSelect)
            {
                BeginSelection();

                foreach (object item in this.ItemCollection)
                {
                    ScheduleForSelection(item);
                }

                EndSelection();
            }
        }

        /// <summary>
        /// Unselects all the items.
        /// </summary>
        internal void UnselectAll()
        {
            BeginSelection();

            foreach (object item in this.ItemCollection)
            {
                ScheduleForDeselection(item);
            }

            EndSelection();
        }

        /// <summary>
        /// Select items.
        /// </summary>
        /// <param name="items">Items to be selected.</param>
        internal void Select(IEnumerable items)
        {
            if (CanMultipleSelect)
            {
                BeginSelection();

                foreach (object item in items)
                {
                    ScheduleForSelection(item);
                }

                EndSelection();
            }
        }

        /// <summary>
        /// Unselect items.
        /// </summary>
        /// <param name="items">Items to be unselected.</param>
        internal void Unselect(IEnumerable items)
        {
            BeginSelection();

            foreach (object item in items)
            {
                ScheduleForDeselection(item);
            }

            EndSelection();
        }
        #endregion


        #region Schedule for Selection/deselection

        private bool ScheduleForSelection(object item)
        {
            // Returns true when the pending state changed. An item queued for deselection is only
            // unqueued, so it stays selected and no change is recorded. Null, DynamicClass
            // instances, items already selected and items already queued are refused.
            if ((item == null) || (item is DynamicClass))
                return false;

            if (this.itemsToUnselect.Contains(item))
            {
                this.itemsToUnselect.Remove(item);
                return true;
            }

            if (this.internalSelectedItems.Contains(item))
            {
                return false;
            }

            if (this.itemsToSelect.Contains(item))
            {
                return false;
            }

            this.itemsToSelect.Add(item);
            return true;

        }

        private void ScheduleForDeselection(IEnumerable<object> items)
        {
            foreach (object item in items)
            {
                ScheduleForDeselection(item);
            }
        }

        /// <summary>
        /// Schedules the given item for unselecting.
        /// </summary>
        /// <param name="item">Item to be scheduled.</param>
        /// <returns>True if the item was scheduled - false otherwise.</returns>
        internal bool ScheduleForDeselection(object item)
        {
            if (item == null)
            {
                return false;
            }

            // Mirror of ScheduleForSelection: a pending selection is cancelled first; otherwise
            // only items that are committed and not yet queued get queued.
            if (this.itemsToSelect.Contains(item))
            {
                this.itemsToSelect.Remove(item);
                return true;
            }

            if (!this.internalSelectedItems.Contains(item))
            {
                return false;
            }

            if (this.itemsToUnselect.Contains(item))
            {
                return false;
            }

            this.itemsToUnselect.Add(item);
            return true;
        }

        /// <summary>
        /// Checks whether the given item is selected.
        /// </summary>
        /// <param name="item">Object to test.</param>
        /// <returns>True if the item is selected.</returns>
        public bool GetIsItemSelected(object item)
        {
            return this.internalSelectedItems.Contains(item);
        }

        /// <summary>
        /// Checks whether the given item is the Current one.
        /// </summary>
        /// <param name="item">Object to test.</param>
        /// <returns>True if the item is Current.</returns>
        public bool GetIsItemCurrent(object item)
        {
            if (item == null)
                return false;

            // Uses object.Equals, so an equal instance counts as current, whereas
            // SetCurrentItemCore compares references.
            return object.Equals(item, InternalCurrentItem);
        }

        #endregion

        #region ItemSelectionChangeTransaction

        public ItemSelectionChangeTransaction BeginSelectionChangeTransaction()
        {
            // The transaction opens a batch when constructed and commits it on Dispose; a using
            // block makes EndSelection run even on an exception, which clears ChangeInProgress.
            return new ItemSelectionChangeTransaction(this);
        }

        internal class ItemSelectionChangeTransaction : IDisposable
        {
            #region Private fields
            private ItemSelectionHandler itemSelection;
            #endregion

            #region C`tor

            public ItemSelectionChangeTransaction(ItemSelectionHandler itemSelection)
            {
                if (itemSelection == null)
                    throw new ArgumentNullException("itemSelection", "SelectionHandler cannot be null");
                this.itemSelection = itemSelection;

                this.itemSelection.BeginSelection();
            }

            #endregion

            #region Dispose

            public void Dispose()
            {
                GC.SuppressFinalize(this);

                // perform the transaction here
                itemSelection.EndSelection();
            }
            #endregion


            public void SelectItem(object item)
            {
                // Schedules straight into the pending lists, without the mode rules or
                // ChangeInProgress checks of PerformSelection.
                itemSelection.ScheduleForSelection(item);
            }

            public void DeselectItem(object item)
            {
                itemSelection.ScheduleForDeselection(item);
            }
        }
        #endregion

        /// <summary>
        /// UpdateContainerSelectionState calls this with the selected list first, then the
        /// unselected one; null lists are skipped, and without a selector SetIsSelected does
        /// nothing.
        /// </summary>
        protected virtual void SetSelectionState(IList<object> items, bool isSelected)
        {
            if (items == null)
            {
                return;
            }

            foreach (object item in items)
            {
                SetIsSelected(item, isSelected);
            }
        }

        /// <summary>
        /// Gives tests access to the pending and committed lists and to the private scheduling
        /// methods.
        /// </summary>
        internal class SelectionHandlerTestHook
        {
            private ItemSelectionHandler handler;
            public SelectionHandlerTestHook(ItemSelectionHandler handler)
            {
                this.handler = handler;
            }

            public InternalSelectionItemsStorage ItemsToSelect
            {
                get { return handler.itemsToSelect; }
            }

            public InternalSelectionItemsStorage ItemsToUnselect
            {
                get { return handler.itemsToUnselect; }
            }

            internal object InternalCurrentItem
            {
                get { return this.handler.InternalCurrentItem; }
            }

            internal InternalSelectionItemsStorage InternalSelectedItems
            {
                get { return this.handler.internalSelectedItems; }
            }

            internal object InternalSelectedItem
            {
                get { return this.handler.InternalSelectedItem; }
            }

            public bool ScheduleForSelection(object item)
            {
                return this.handler.ScheduleForSelection(item);
            }

            public bool ScheduleForDeselection(object item)
            {
                return this.handler.ScheduleForDeselection(item);
            }
        }
    }
}

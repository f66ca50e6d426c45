/*
 * Represents one node of a group tree that is built lazily. Each group keeps its source items
 * until first access, and then Load turns them into child groups or leaf items. These are held
 * both in a sorted KeyedCollection and in the base class's item list, and the two are changed at
 * the same index. Added, edited and removed items enter through ProcessOnItemAction and walk down
 * by group key to the bottom-level group. Update then carries count changes, change notifications
 * and aggregate updates up the parent chain. Shared state lives on the root group: per-level group
 * and sort settings, the change callback, and a map from each leaf item to its bottom-level group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Data
{
    public class QueryableCollectionViewGroup : CollectionViewGroup, IGroup
    {
        #region Fields

        /// <summary>
        /// A function used in LINQ searches on a Keyed collection.
        /// Just to have the code reader know immediately that the function is on the Key of 
        /// child group
        /// </summary>
        private static readonly Func<object, object> KeyFunction = ((Func<QueryableCollectionViewGroup, object>)((qcvg) => qcvg.Key)).ToUntypedFunc();

        /// <summary>
        /// Sorted store of child groups, keyed by group Key, or of leaf items. It is null until
        /// Load runs, and its order must match ProtectedItems because both are always changed at
        /// the same index.
        /// </summary>
        private KeyedCollection keyedCollection;

        /// <summary>
        /// Fixed at construction; decides whether Load builds child groups or keeps the items as
        /// leaves.
        /// </summary>
        private readonly bool hasSubgroups;

        /// <summary>
        /// Null only for the root, which ends the upward walks in Level and Update.
        /// </summary>
        private readonly QueryableCollectionViewGroup parentGroupInternal;

        /// <summary>
        /// Source items not yet turned into children; non-null means the group is still unloaded.
        /// Load sets it to null, so loading happens only once.
        /// </summary>
        private IEnumerable originalItems;

        /// <summary>
        /// May be null from the constructor; AggregateResults then creates an empty collection on
        /// first read.
        /// </summary>
        private AggregateResultCollection aggregateResults;

        /// <summary>
        /// Hash computed on the first GetHashCode call and reused afterwards.
        /// </summary>
        private int? hashCode;

        /// <summary>
        /// Typed list of all leaves under this group. It is built lazily and then kept in step by
        /// Update, so that aggregate results can be recomputed.
        /// </summary>
        private IList leavesList;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Returns the Name passed to the base constructor, so the key given at construction serves
        /// as the group's identity for lookup and equality.
        /// </summary>
        public object Key
        {
            get { return Name; }
        }

        /// <summary>
        /// Reading through this property loads the group first. Because the property hides the base
        /// one, code that reads CollectionViewGroup.Items directly sees an unloaded group as empty.
        /// </summary>
        public new ReadOnlyObservableCollection<object> Items
        {
            get
            {
                EnsureItems();
                return base.Items;
            }
        }

        int IGroup.ItemCount
        {
            get { return ItemCount; }
        }

        IEnumerable IGroup.Items
        {
            get { return Items; }
        }

        private void EnsureItems()
        {
            if (this.originalItems != null)
            {
                this.Load();
            }
        }

        /// <summary>
        /// Builds a new read-only snapshot on each call. For a bottom-level group it is empty;
        /// otherwise it holds every loaded child cast to IGroup.
        /// </summary>
        public ReadOnlyCollection<IGroup> Subgroups
        {
            get
            {
                return this.HasSubgroups
                    ? new ReadOnlyCollection<IGroup>(Items.Cast<IGroup>().ToList())
                    : new ReadOnlyCollection<IGroup>(Enumerable.Empty<IGroup>().ToList());
            }
        }

        public override bool IsBottomLevel
        {
            get { return !this.HasSubgroups; }
        }

        public bool HasSubgroups
        {
            get { return this.hasSubgroups; }
        }

        internal QueryableCollectionViewGroup ParentGroupInternal
        {
            get { return this.parentGroupInternal; }
        }

        /// <summary>
        /// Hides the root: a top-level group reports no parent, so public parent walks such as
        /// KeysEqual stop below the root.
        /// </summary>
        public IGroup ParentGroup
        {
            get
            {
                if (this.parentGroupInternal is QueryableCollectionViewGroupRoot)
                {
                    return null;
                }

                return this.parentGroupInternal;
            }
        }

        public AggregateResultCollection AggregateResults
        {
            get
            {
                if (this.aggregateResults == null)
                {
                    this.aggregateResults = new AggregateResultCollection();
                }

                return this.aggregateResults;
            }
        }

        /// <summary>
        /// First access loads the group. The constructor rejects null source items, so this
        /// collection is null only while the group is unloaded.
        /// </summary>
        internal KeyedCollection KeyedCollection
        {
            get
            {
                if (this.keyedCollection == null)
                {
                    this.EnsureItems();
                }

                return this.keyedCollection;
            }
        }

        /// <summary>
        /// Depth from the root: the root is 0, its children are 1, and so on. The same number
        /// indexes GroupInfos, so a group at level L uses GroupInfos[L] to key and build its
        /// children.
        /// </summary>
        internal int Level
        {
            get
            {
                if (this.parentGroupInternal == null)
                {
                    return 0;
                }

                return this.parentGroupInternal.Level + 1;
            }
        }

        /// <summary>
        /// Walks up through the parents until it reaches the root, which overrides this to return
        /// itself.
        /// </summary>
        protected virtual QueryableCollectionViewGroupRoot RootGroup
        {
            get
            {
                return this.parentGroupInternal.RootGroup;
            }
        }

        private GroupInfo GroupInfo
        {
            get { return this.RootGroup.GroupInfos[Level]; }
        }

        private IList LeavesList
        {
            get
            {
                this.EnsureLeavesList();
                return this.leavesList;
            }
        }

        /// <summary>
        /// Reading this creates an empty AggregateResults collection if none exists yet.
        /// </summary>
        private bool HasAggregates
        {
            get { return this.AggregateResults.Count > 0; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates a List of the root's item type by reflection and fills it once from Leaves().
        /// After that, only Update changes it.
        /// </summary>
        private void EnsureLeavesList()
        {
            if (this.leavesList == null)
            {
                this.leavesList = (IList)Activator.CreateInstance(this.RootGroup.GenericListOfItemsType);
                foreach (var leaf in this.Leaves())
                {
                    this.leavesList.Add(leaf);
                }
            }
        }

        /// <summary>
        /// Stores the source items without loading them. ProtectedItemCount is set to the given
        /// count up front, so ItemCount is correct before the group is expanded. Throws
        /// ArgumentNullException when originalItems is null.
        /// </summary>
        protected QueryableCollectionViewGroup(object key,
            IEnumerable originalItems,
            int originalItemCount,
            bool hasSubgroups,
            AggregateResultCollection aggregateResults,
            QueryableCollectionViewGroup parentGroup)
            : base(key)
        {
            if (originalItems == null)
            {
                throw new ArgumentNullException("originalItems");
            }

            this.originalItems = originalItems;
            this.ProtectedItemCount = originalItemCount;
            this.hasSubgroups = hasSubgroups;
            this.aggregateResults = aggregateResults;
            this.parentGroupInternal = parentGroup;
        }

        /// <summary>
        /// Expands the pending source items once. With subgroups, each source item that is an
        /// AggregateFunctionsGroup becomes a child group of the level's grouping type, carrying
        /// that level's aggregates; other items are skipped. Without subgroups the items themselves
        /// are kept. The result is sorted into the KeyedCollection and copied into ProtectedItems
        /// in that order.
        /// </summary>
        protected void Load()
        {
            if (this.originalItems == null)
            {
                return;
            }

            if (this.HasSubgroups)
            {
                // Create child groups
                IList<QueryableCollectionViewGroup> aggregateGroups = new List<QueryableCollectionViewGroup>();
                foreach (var originalItem in this.originalItems)
                {
                    var originalGroup = originalItem as AggregateFunctionsGroup;
                    if (originalGroup != null)
                    {
                        var aggregateResult = originalGroup.GetAggregateResults(this.GroupInfo.AggregateFunctions);

                        var qcwGroup = CreateGenericGroup(this.GroupInfo.GenericIGroupingType,
                            originalGroup.Key,
                            originalGroup.Items,
                            originalGroup.ItemCount,
                            originalGroup.HasSubgroups,
                            aggregateResult,
                            this);

                        aggregateGroups.Add(qcwGroup);
                    }
                }
                // Just in case of no items (due to a filter) remove this group from the parent
                if (aggregateGroups.Count == 0 && this.parentGroupInternal != null)
                {
                    this.parentGroupInternal.RemoveEmptyGroup(this);
                }

                // Child groups are keyed by their Key and ordered with this level's sort function,
                // which is null when the level has no sort.
                this.keyedCollection = new KeyedCollection(aggregateGroups, KeyFunction, this.RootGroup.GroupLevelSortFunc(this.Level));
            }
            else
            {
                // Leaf items get no key function and are ordered by the item-level sort built from
                // the root's sort descriptors.
                this.keyedCollection = new KeyedCollection(this.originalItems, null, this.RootGroup.ItemLevelSortFunc);
            }

            foreach (var item in this.keyedCollection)
            {
                this.ProtectedItems.Add(item);
                if (!this.HasSubgroups)
                {
                    // Registers each leaf with the root, so later edits and removals can find its
                    // bottom-level group without walking keys. An item already registered keeps
                    // its first group.
                    this.RootGroup.AddItemToListOfParents(item, this);
                }
            }

            // Marks the group as loaded, so EnsureItems and KeyedCollection will not load it
            // again.
            this.originalItems = null;
        }

        /// <summary>
        /// Expands this group and every descendant, so afterwards every leaf in the subtree is
        /// registered in the root's ListOfParents.
        /// </summary>
        internal void LoadRecursive()
        {
            // Load and then recursive call
            this.Load();
            if (this.HasSubgroups)
            {
                foreach (var child in this.Items)
                {
                    ((QueryableCollectionViewGroup)child).LoadRecursive();
                }
            }
        }

        /// <summary>
        /// Removes the child at the same index from both parallel lists. The bounds check guards
        /// ProtectedItems, and a group that is not present is ignored.
        /// </summary>
        private void RemoveEmptyGroup(QueryableCollectionViewGroup group)
        {
            int index = this.KeyedCollection.IndexOf(group);
            if (index >= 0 && index < this.ProtectedItems.Count)
            {
                this.KeyedCollection.RemoveAt(index);
                this.ProtectedItems.RemoveAt(index);
            }
        }

        /// <summary>
        /// Add and Edit both go to the insertion path, so an edited item is inserted at its current
        /// key. Any other action is not handled and gives false.
        /// </summary>
        internal virtual bool ProcessOnItemAction(object item, ItemAction action)
        {
            switch (action)
            {
                case ItemAction.Add:
                case ItemAction.Edit:
                    return this.ProcessAdded(item, action);
                case ItemAction.Remove:
                    return this.ProcessRemoved(item);
            }

            return false;
        }

        /// <summary>
        /// Builds a fresh chain of one-item groups for an item that has no group yet, from the
        /// deepest level up to groupLevel. Example with three group descriptors and groupLevel 1:
        /// index 2 yields a group keyed by descriptor 2 that holds a one-item list, with
        /// HasSubgroups false. Index 1 then wraps it in a group keyed by descriptor 1 with
        /// HasSubgroups true, and that group is returned. Levels with aggregate functions get
        /// results computed from the single item.
        /// </summary>
        private static AggregateFunctionsGroup GetGroupByItemAndLevel(object item, QueryableCollectionViewGroupRoot rootGroup, int groupLevel)
        {
            IList newList = (IList)Activator.CreateInstance(rootGroup.GenericListOfItemsType);
            newList.Add(item);

            AggregateFunctionsGroup newChild = null;
            int groupCount = rootGroup.GroupDescriptors.Count();

            for (int index = groupCount - 1; index >= groupLevel; index--)
            {
                var key = rootGroup.GroupInfos[index].GroupKeyFunction(item);
                IEnumerable items = (newChild == null) ? (IEnumerable)newList : new object[] { newChild };

                newChild = new AggregateFunctionsGroup
                {
                    Key = key,
                    HasSubgroups = index < groupCount - 1,
                    ItemCount = 1,
                    Items = items
                };

                if (rootGroup.GroupInfos[index].AggregateFunctions.Count() > 0)
                {
                    newChild.SetAggregateResult(newList.AsQueryable().Aggregate(rootGroup.GroupInfos[index].AggregateFunctions));
                }
            }

            return newChild;
        }

        /// <summary>
        /// Count taken from the contents: the sum of the children's stored ItemCount, or this
        /// group's own ItemCount at the bottom level. Reading it loads the group. Comparing it with
        /// ProtectedItemCount shows whether a freshly loaded group already reflects a change.
        /// </summary>
        internal int RealItemCount
        {
            get
            {
                int realItemCount = 0;
                if (this.HasSubgroups)
                {
                    foreach (object child in this.KeyedCollection)
                    {
                        realItemCount += ((QueryableCollectionViewGroup)child).ItemCount;
                    }
                }
                else
                {
                    realItemCount = this.ItemCount;
                }

                return realItemCount;
            }
        }

        /// <summary>
        /// Inserts an item below this group. The leaves list is built before any change, so Update,
        /// which adds the item to it, starts from the prior contents. With subgroups, the item's
        /// key for this level selects an existing child to recurse into; if none exists, a new
        /// chain of groups is inserted at its sorted position. At the bottom level the item goes
        /// into both lists and is registered with the root. Returns true only when an insertion
        /// happened.
        /// </summary>
        private bool ProcessAdded(object itemToAdd, ItemAction action)
        {
            if (this.HasAggregates)
            {
                this.EnsureLeavesList();
            }

            if (this.HasSubgroups)
            {
                object collectionKey = null;
                if (itemToAdd != null)
                {
                    collectionKey = this.GroupInfo.GroupKeyFunction(itemToAdd);
                }
                else
                {
                    // A null item is looked up under the collection's NullValue key instead of
                    // through the key function.
                    collectionKey = KeyedCollection.NullValue;
                }

                var newGroup = this.KeyedCollection.GetItemByKey(collectionKey) as QueryableCollectionViewGroup;
                if (newGroup != null)
                {
                    // True when the child had not been expanded yet. It is captured before the
                    // recursive call, because that call expands the child.
                    bool isLoaded = newGroup.originalItems != null;
                    bool newGroupProcessResult = newGroup.ProcessAdded(itemToAdd, action);
                    // If the child expanded from source items and its stored count is now below
                    // the count of its contents, Update raises the count of the child and of every
                    // ancestor.
                    if (isLoaded && newGroup.ProtectedItemCount < newGroup.RealItemCount)
                    {
                        newGroup.Update(itemToAdd, ItemAction.Add, action);
                    }
                    return newGroupProcessResult;
                }
                else
                {
                    // Creates the missing child, unloaded, with the new item as its only content.
                    // Update then raises the count of this group and of those above it.
                    var child = GetGroupByItemAndLevel(itemToAdd, this.RootGroup, this.Level);
                    var aggregateResult = child.GetAggregateResults(this.GroupInfo.AggregateFunctions);
                    var qcvgroup = CreateGenericGroup(this.GroupInfo.GenericIGroupingType,
                        child.Key,
                        child.Items,
                        child.ItemCount,
                        child.HasSubgroups,
                        aggregateResult,
                        this);

                    int newItemIndex = this.KeyedCollection.Add(qcvgroup);
                    // An index of -1 means the collection did not accept the item; the method then
                    // returns false without touching the item list.
                    if (newItemIndex > -1)
                    {
                        this.ProtectedItems.Insert(newItemIndex, qcvgroup);
                        this.Update(itemToAdd, ItemAction.Add, action);
                        return true;
                    }
                }
            }
            else
            {
                int newItemIndex = this.KeyedCollection.Add(itemToAdd);
                if (newItemIndex > -1)
                {
                    this.ProtectedItems.Insert(newItemIndex, itemToAdd);

                    this.Update(itemToAdd, ItemAction.Add, action);

                    this.RootGroup.AddItemToListOfParents(itemToAdd, this);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the bottom-level group for an item, first from the root's map and otherwise by
        /// following the item's key at each level. A bottom-level group returns itself without
        /// checking membership, and a key function that throws is treated as the NullValue key.
        /// Null is returned for a null item or a missing group. Groups along the path are expanded
        /// as their KeyedCollection is read.
        /// </summary>
        internal QueryableCollectionViewGroup FindLastLevelGroupByItem(object item)
        {
            if (item == null) { return null; }

            QueryableCollectionViewGroup cachedQcvg = null;
            if (this.RootGroup != null && this.RootGroup.ListOfParents.TryGetValue(item, out cachedQcvg))
            {
                return cachedQcvg;
            }

            if (this.IsBottomLevel)
            {
                return this;
            }

            object collectionKey = null;
            if (item != null)
            {
                try
                {
                    collectionKey = this.GroupInfo.GroupKeyFunction(item);
                }
                catch (Exception)
                {
                    collectionKey = KeyedCollection.NullValue;
                }
            }
            else
            {
                collectionKey = KeyedCollection.NullValue;
            }

            var qcvg = this.KeyedCollection.GetItemByKey(collectionKey) as QueryableCollectionViewGroup;
            if (qcvg != null)
            {
                return qcvg.FindLastLevelGroupByItem(item);
            }

            return null;
        }

        /// <summary>
        /// Removes an item below this group. A group found in the root's map is used directly.
        /// Otherwise the item's key at this level chooses the child, and a key function that throws
        /// ends the search with false.
        /// </summary>
        private bool ProcessRemoved(object itemToRemove)
        {
            if (this.HasSubgroups)
            {
                var cachedQcvg = default(QueryableCollectionViewGroup);
                if (this.RootGroup.ListOfParents.TryGetValue(itemToRemove, out cachedQcvg))
                {
                    return cachedQcvg.ProcessRemovedBottomLevel(itemToRemove, ItemAction.Remove, forceRemove: true);
                }
                else
                {
                    object collectionKey = null;
                    if (itemToRemove != null)
                    {
                        try
                        {
                            collectionKey = this.GroupInfo.GroupKeyFunction(itemToRemove);
                        }
                        catch (Exception)
                        {
                            // Can occur if an child group is removed manually
                            return false;
                        }
                    }
                    else
                    {
                        collectionKey = KeyedCollection.NullValue;
                    }

                    var subGroup = this.KeyedCollection.GetItemByKey(collectionKey) as QueryableCollectionViewGroup;
                    if (subGroup != null)
                    {
                        // The child was unloaded and, once expanded to get its count, its contents
                        // already lack the item. So only counts and aggregates need to drop, from
                        // the child upward.
                        if (subGroup.originalItems != null && subGroup.ProtectedItemCount > subGroup.RealItemCount)
                        {
                            subGroup.Update(itemToRemove, ItemAction.Remove);
                            return true;
                        }
                        else
                        {
                            return subGroup.ProcessRemoved(itemToRemove);
                        }
                    }
                }
            }
            else
            {
                return this.ProcessRemovedBottomLevel(itemToRemove, ItemAction.Remove, forceRemove: true);
            }

            return false;
        }

        /// <summary>
        /// Removes the item from this bottom-level group. For an unforced edit that the collection
        /// reports as needing no move, only Update with Edit runs and false is returned; this
        /// leaves counts alone but refreshes aggregates up the chain. Otherwise the item is taken
        /// out of both lists at the same index and dropped from the root's map, and counts,
        /// notifications and aggregates are lowered.
        /// </summary>
        internal bool ProcessRemovedBottomLevel(object itemToRemove, ItemAction action, bool forceRemove)
        {
            if (!forceRemove && action == ItemAction.Edit && !this.KeyedCollection.NeedAdjustmentDueToEdit(itemToRemove))
            {
                this.Update(itemToRemove, ItemAction.Edit);
                return false;
            }

            if (this.HasAggregates)
            {
                this.EnsureLeavesList();
            }

            var indexOf = -1;
            indexOf = this.KeyedCollection.IndexOf(itemToRemove);

            if (indexOf > -1 && indexOf < this.KeyedCollection.Count)
            {
                this.KeyedCollection.RemoveAt(indexOf);
                this.ProtectedItems.RemoveAt(indexOf);

                this.RemoveItemFromListOfParents(itemToRemove);

                this.Update(itemToRemove, ItemAction.Remove, action);

                return true;
            }

            return false;
        }

        private void RemoveItemFromListOfParents(object itemToRemove)
        {
            if (this.RootGroup != null && this.RootGroup.ListOfParents != null)
            {
                this.RootGroup.ListOfParents.Remove(itemToRemove);
            }
        }

        /// <summary>
        /// Flat position of an item among all leaves under this group: the ItemCount of every child
        /// group before the one holding the item, plus the position inside that group. Example:
        /// children with 3 and 5 items, and the item second in the second child, give 3 + 1 = 4. A
        /// null item or a missing group gives -1.
        /// </summary>
        internal int IndexOf(object item)
        {
            if (item == null) { return -1; }

            if (this.HasSubgroups)
            {
                //Recursively call IndexOf on the appropriate child group
                var group = default(QueryableCollectionViewGroup);
                var toReturn = 0;
                if (!this.TryGetGroupByItem(item, out group, out toReturn)) return toReturn;

                var groupIndex = this.KeyedCollection.IndexOf(group);
                if (groupIndex < 0) { return -1; }

                var itemsBeforeGroup = 0;
                for (int i = 0; i < groupIndex; i++)
                {
                    itemsBeforeGroup += ((QueryableCollectionViewGroup)this.KeyedCollection[i]).ItemCount;
                }

                var itemIndex = itemsBeforeGroup;
                itemIndex += group.IndexOf(item);

                return itemIndex;
            }

            return this.KeyedCollection.IndexOf(item);
        }

        /// <summary>
        /// Position of the item within its own bottom-level group, not across the whole tree. Gives
        /// -1 for a null item or when no group matches.
        /// </summary>
        internal int GroupIndexOf(object item)
        {
            if (item == null) { return -1; }

            if (this.HasSubgroups)
            {
                //Recursively call IndexOf on the appropriate child group
                var group = default(QueryableCollectionViewGroup);
                var toReturn = 0;
                if (!this.TryGetGroupByItem(item, out group, out toReturn)) return toReturn;
                return group.GroupIndexOf(item);
            }

            return this.KeyedCollection.IndexOf(item);
        }

        /// <summary>
        /// Finds the child group for the item's key at this level. If the key function throws
        /// NullReferenceException, the lookup uses a null key. Any other exception, or no matching
        /// child, sets returnValue to -1 and returns false.
        /// </summary>
        private bool TryGetGroupByItem(object item, out QueryableCollectionViewGroup group, out int returnValue)
        {
            returnValue = 0;
            object collectionKey;
            try
            {
                collectionKey = this.GroupInfo.GroupKeyFunction(item);
            }
            catch (NullReferenceException)
            {
                collectionKey = null;
            }
            catch (Exception)
            {
                returnValue = -1;
                group = null;
                return false;
            }

            group = this.KeyedCollection.GetItemByKey(collectionKey) as QueryableCollectionViewGroup;

            if (group == null)
            {
                returnValue = -1;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inverse of IndexOf: skips whole child groups while their counts fit below the index,
        /// then recurses into the child that holds it with the remainder. Example with counts 3 and
        /// 5 and index 4: after the first child the total 3 is not above 4, so groupIndex becomes
        /// 1. Adding 5 passes 4, so the total goes back to 3 and child 1 is asked for item 1. At
        /// the bottom level, an index outside the items gives null.
        /// </summary>
        internal object GetItemAt(int index)
        {
            int totalItems = 0;
            int groupIndex = 0;

            if (this.HasSubgroups)
            {
                while (totalItems < index)
                {
                    var itemCount = ((QueryableCollectionViewGroup)this.KeyedCollection[groupIndex]).ItemCount;
                    totalItems += itemCount;
                    if (totalItems <= index)
                    {
                        // Moving to the next
                        groupIndex++;
                    }
                    else
                    {
                        totalItems = totalItems - itemCount;
                        break;
                    }
                }

                if (groupIndex < 0 || groupIndex >= this.KeyedCollection.Count)
                {
                    return null;
                }

                return ((QueryableCollectionViewGroup)this.KeyedCollection[groupIndex]).GetItemAt(index - totalItems);
            }
            else
            {
                if (index < 0 || index >= this.KeyedCollection.Count) { return null; }

                return this.KeyedCollection[index];
            }
        }

        private void Update(object item, ItemAction action)
        {
            this.Update(item, action, action);
        }

        /// <summary>
        /// Applies a count change to this group and repeats it on each ancestor up to the root. Add
        /// and Remove change ProtectedItemCount by one, raise a GroupChange through the root's
        /// callback, and keep the leaves list in step; Edit does none of these. Every aggregate
        /// result is then updated with the original action. A non-root group whose count reaches 0
        /// is removed from its parent before the parent is updated.
        /// </summary>
        private void Update(object item, ItemAction action, ItemAction originalAction)
        {
            bool hasAggregates = this.HasAggregates;

            switch (action)
            {
                case ItemAction.Add:
                    this.ProtectedItemCount = this.ProtectedItemCount + 1;
                    this.RootGroup.OnGroupCollectionChanged(
                        new NotifyGroupCollectionChangedEventArgs
                        {
                            Action = NotifyGroupCollectionChangedAction.GroupChange,
                            AffectedGroup = this
                        });

                    if (hasAggregates)
                    {
                        this.LeavesList.Add(item);
                    }
                    break;
                case ItemAction.Remove:
                    this.ProtectedItemCount = this.ProtectedItemCount - 1;
                    this.RootGroup.OnGroupCollectionChanged(
                        new NotifyGroupCollectionChangedEventArgs
                        {
                            Action = NotifyGroupCollectionChangedAction.GroupChange,
                            AffectedGroup = this
                        });

                    if (hasAggregates)
                    {
                        this.LeavesList.Remove(item);
                    }
                    break;
            }

            foreach (var result in this.AggregateResults)
            {
                result.Update(item, originalAction, this.LeavesList, this);
            }

            if (this.parentGroupInternal != null)
            {
                if (this.ProtectedItemCount == 0)
                {
                    this.parentGroupInternal.RemoveEmptyGroup(this);
                }

                this.parentGroupInternal.Update(item, action, originalAction);
            }
        }
        /// <summary>
        /// Computed on the first call and cached, so it reflects the group keys and parent chain at
        /// that time.
        /// </summary>
        public override int GetHashCode()
        {
            if (!this.hashCode.HasValue)
            {
                this.hashCode = this.CalculateHashCode();
            }

            return this.hashCode.Value;
        }

        /// <summary>
        /// Combines the key hashes of this group and its ancestors in the order ParentsAndSelf
        /// gives them. The first group's hash is multiplied by 397, each other hash is XORed in,
        /// and the number of groups is XORed last. Example: hashes 2 then 5 give 794, then 799,
        /// then 799 XOR 2 = 797.
        /// </summary>
        private int CalculateHashCode()
        {
            var result = 0;

            var first = true;
            var parents = this.ParentsAndSelf().ToList();
            foreach (var group in parents)
            {
                var groupKeyHashCode = Group.GetGroupKeyHashCode(group);
                if (first)
                {
                    first = false;
                    result = groupKeyHashCode * 397;
                }
                else
                {
                    result = result ^ groupKeyHashCode;
                }
            }

            result = result ^ parents.Count;

            return result;
        }

        /// <summary>
        /// Equal to any IGroup with the same hash and the same keys at every level of the
        /// ParentGroup chain. The hash test runs first as a quick reject.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as IGroup;
            if (other == null)
            {
                return false;
            }

            return this.GetHashCode() == other.GetHashCode() && KeysEqual(this, other);
        }

        /// <summary>
        /// Compares keys pairwise up both chains. Chains of different length are unequal, because
        /// one side reaches null first.
        /// </summary>
        private static bool KeysEqual(IGroup first, IGroup second)
        {
            while (first != null && second != null)
            {
                if (!object.Equals(first.Key, second.Key))
                {
                    return false;
                }

                first = first.ParentGroup;
                second = second.ParentGroup;
            }

            return first == null && second == null;
        }

        /// <summary>
        /// Includes the parents' descriptions recursively, formatted with the invariant culture.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                CultureInfo.InvariantCulture,
                "[QCVG: Key={0}; ItemCount={1}; HasSubgroups={2}; ParentGroup={3}];",
                this.Name,
                this.ItemCount,
                this.HasSubgroups,
                this.parentGroupInternal != null ? this.parentGroupInternal.ToString() : "null");
        }

        /// <summary>
        /// Creates a group of the level's grouping type by reflection. That type needs a public
        /// constructor taking these arguments in this order, or Activator.CreateInstance throws.
        /// </summary>
        private static QueryableCollectionViewGroup CreateGenericGroup(
            Type genericType,
            object key,
            IEnumerable originalItems,
            int originalItemCount,
            bool hasSubgroups,
            IEnumerable<AggregateResult> aggregateResults,
            QueryableCollectionViewGroup parentGroup)
        {
            return (QueryableCollectionViewGroup)Activator.CreateInstance(
                genericType,
                key,
                originalItems,
                originalItemCount,
                hasSubgroups,
                aggregateResults,
                parentGroup);
        }
        #endregion Methods
    }
}

/*
 * Forms the top of the group tree. It turns the group and sort descriptors into per-level
 * GroupInfo and SortInfo entries and expands its first level at construction. It also holds the
 * state that every group reads through RootGroup: the item type, the sort functions, the filter,
 * the change callback, and the map from leaf items to their bottom-level groups. Item changes
 * enter through its ProcessOnItemAction. Beyond the base handling, this method raises Add and
 * Remove notifications for the whole collection and treats an edit as a removal followed by a
 * re-insertion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    public class QueryableCollectionViewGroupRoot : QueryableCollectionViewGroup
    {
        #region Fields

        /// <summary>
        /// One entry per group descriptor, in descriptor order; entry i keys and builds the
        /// children of groups at level i.
        /// </summary>
        private readonly List<GroupInfo> groupInfos = new List<GroupInfo>();

        private readonly List<SortInfo> sortInfos = new List<SortInfo>();

        private readonly Type itemType;

        private readonly IEnumerable<IGroupDescriptor> groupDescriptors;

        private readonly Func<object, bool> filterFunc;

        private readonly Action<NotifyGroupCollectionChangedEventArgs> groupCollectionChanged;

        /// <summary>
        /// Sort function for each group level, created on demand; null entries are cached too, for
        /// levels without a sort.
        /// </summary>
        private Dictionary<int, Func<object, object, int>> groupLevelSortFuncCache;

        private FunctionComparer itemLevelFunctionComparer;

        private Func<object, object, int> itemLevelSortFunc;

        /// <summary>
        /// List type of the item type, used wherever typed item lists are created by reflection.
        /// </summary>
        private Type genericListOfItemsType;

        private Type genericEnumerableOfItemsType;

        private ParameterExpression genericEnumerableOfItemsParameterExpression;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Passes the original groups to the base constructor as unloaded items, with their summed
        /// ItemCount as the root's count and no parent. Throws ArgumentNullException for a null
        /// item type and for null or empty group descriptors. Load runs last because it needs the
        /// GroupInfos and level sort functions set up above.
        /// </summary>
        internal QueryableCollectionViewGroupRoot(
            IEnumerable<AggregateFunctionsGroup> originalGroups,
            Action<NotifyGroupCollectionChangedEventArgs> groupCollectionChanged,
            IEnumerable<IGroupDescriptor> groupDescriptors,
            IEnumerable<ISortDescriptor> sortDescriptors,
            Func<object, bool> filterFunc,
            Type itemType)
            : base("Root",
                originalGroups,
                originalGroups.Sum(g => g.ItemCount),
                true,
                null,
                null)
        {
            if (itemType == null)
            {
                throw new ArgumentNullException("itemType");
            }

            this.itemType = itemType;

            // For helpers...
            this.genericListOfItemsType = typeof(List<>).MakeGenericType(itemType);
            this.genericEnumerableOfItemsType = typeof(IEnumerable<>).MakeGenericType(itemType);
            this.genericEnumerableOfItemsParameterExpression = Expression.Parameter(this.genericEnumerableOfItemsType, "items");

            // An empty descriptor list is rejected with the same ArgumentNullException as a null
            // one.
            if (groupDescriptors == null || groupDescriptors.Count() == 0)
            {
                throw new ArgumentNullException("groupDescriptors");
            }

            this.groupDescriptors = groupDescriptors;
            foreach (var groupDescriptor in GroupDescriptors)
            {
                this.GroupInfos.Add(new GroupInfo(groupDescriptor, itemType));
            }

            if (sortDescriptors != null)
            {
                foreach (var sortDescriptor in sortDescriptors)
                {
                    var getSortKeyFunction = sortDescriptor.GetSortKeyFunction(itemType);
                    var sortKeyType = sortDescriptor.GetSortKeyType(itemType);

                    this.SortInfos.Add(new SortInfo(getSortKeyFunction, sortKeyType, sortDescriptor.SortDirection));
                }
            }

            this.filterFunc = filterFunc;

            this.groupCollectionChanged = groupCollectionChanged;
            this.Load();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The root always has subgroups, so it never reports bottom level.
        /// </summary>
        public override bool IsBottomLevel
        {
            get { return false; }
        }
        
        internal Type ItemType
        {
            get { return this.itemType; }
        }

        internal IList<GroupInfo> GroupInfos
        {
            get { return this.groupInfos; }
        }
        
        internal IList<SortInfo> SortInfos
        {
            get { return this.sortInfos; }
        }
        
        internal Func<object, bool> FilterFunc
        {
            get { return this.filterFunc; }
        }

        internal Dictionary<int, Func<object, object, int>> GroupLevelSortFuncCache
        {
            get
            {
                if (this.groupLevelSortFuncCache == null)
                {
                    this.groupLevelSortFuncCache = new Dictionary<int, Func<object, object, int>>();
                }

                return this.groupLevelSortFuncCache;
            }
        }
        
        /// <summary>
        /// Returns null, without caching, for a level outside GroupInfos. A level without a
        /// SortInfo caches and returns null. For a level with one, the returned function builds a
        /// new FunctionComparer on every comparison.
        /// </summary>
        internal Func<object, object, int> GroupLevelSortFunc(int groupLevel)
        {
            if (groupLevel < 0 || groupLevel > this.GroupInfos.Count - 1)
            {
                return null;
            }

            var theFunc = default(Func<object, object, int>);

            if (this.GroupLevelSortFuncCache.TryGetValue(groupLevel, out theFunc))
            {
                return theFunc;
            }

            if (this.GroupInfos[groupLevel].SortInfo == null)
            {
                theFunc = null;
            }
            else
            {
                theFunc = (x, y) =>
                {
                    var comparer = new FunctionComparer(new List<SortInfo>
                    {
                        this.GroupInfos[groupLevel].SortInfo
                    });

                    return comparer.Compare(x, y);
                };
            }

            this.GroupLevelSortFuncCache.Add(groupLevel, theFunc);

            return theFunc;
        }

        /// <summary>
        /// Null when there are no sort descriptors, which also leaves ItemLevelSortFunc null.
        /// </summary>
        internal FunctionComparer ItemLevelFunctionComparer
        {
            get
            {
                if (this.itemLevelFunctionComparer == null && this.SortInfos.Count > 0)
                {
                    this.itemLevelFunctionComparer = new FunctionComparer(this.SortInfos);
                }

                return this.itemLevelFunctionComparer;
            }
        }

        internal Func<object, object, int> ItemLevelSortFunc
        {
            get
            {
                if (this.itemLevelSortFunc == null && this.ItemLevelFunctionComparer != null)
                {
                    this.itemLevelSortFunc = (x, y) => { return this.ItemLevelFunctionComparer.Compare(x, y); };
                }

                return this.itemLevelSortFunc;
            }
        }

        /// <summary>
        /// The callback given at construction. Groups raise GroupChange through it, and this class
        /// raises Add and Remove through it.
        /// </summary>
        internal Action<NotifyGroupCollectionChangedEventArgs> OnGroupCollectionChanged
        {
            get { return this.groupCollectionChanged; }
        }

        internal IEnumerable<IGroupDescriptor> GroupDescriptors
        {
            get { return this.groupDescriptors; }
        }

        protected override QueryableCollectionViewGroupRoot RootGroup
        {
            get { return this; }
        }

        internal Type GenericListOfItemsType
        {
            get { return this.genericListOfItemsType; }
        }

        internal Type GenericEnumerableOfItemsType
        {
            get { return this.genericEnumerableOfItemsType; }
        }

        internal ParameterExpression GenericEnumerableOfItemsParameterExpression
        {
            get { return genericEnumerableOfItemsParameterExpression; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Wraps the base item handling with notifications for the whole collection. Add always
        /// raises an Add notification with starting index -1, whatever the base result. Remove
        /// expands the entire tree and retries when the first attempt finds nothing, and it
        /// notifies only on success.
        /// </summary>
        internal override bool ProcessOnItemAction(object item, ItemAction action)
        {
            switch (action)
            {
                case ItemAction.Add:
                    {
                        var res = base.ProcessOnItemAction(item, ItemAction.Add);
                        this.OnGroupCollectionChanged(
                            new NotifyGroupCollectionChangedEventArgs
                            {
                                Action = NotifyGroupCollectionChangedAction.Add,
                                NewItems = new List<object> { item },
                                NewStartingIndex = -1
                            });
                        return res;
                    }
                case ItemAction.Remove:
                    {
                        var res = base.ProcessOnItemAction(item, ItemAction.Remove);
                        if (!res)
                        {
                            // The item may be in a group that is not loaded yet, so load all groups and retry.
                            LoadRecursive();
                            res = base.ProcessOnItemAction(item, ItemAction.Remove);
                        }
                        if (res)
                        {
                            this.OnGroupCollectionChanged(
                                new NotifyGroupCollectionChangedEventArgs
                                {
                                    Action = NotifyGroupCollectionChangedAction.Remove,
                                    OldItems = new List<object> { item },
                                    OldStartingIndex = -1
                                });
                        }
                        return res;
                    }
                case ItemAction.Edit:
                    {
                        // How to process the edit action...
                        // the edit action processes remove action internally and then process an add action.
                        // in this internal remove process, remove action editting an item as an regular item 
                        // might occur when an item is added manually so that the item therefore needs to search 
                        // containing group in the tree structure.
                        bool res = false;
                        // The item's current bottom-level group, taken from the map or found after
                        // expanding groups; null when the item is in none.
                        QueryableCollectionViewGroup parentGroup = this.FindGroupContainingItem(item);
                        if (parentGroup != null)
                        {
                            // Check if the item should be removed from the parentGroup
                            bool forceRemove = false;
                            QueryableCollectionViewGroup tempParentGroup = parentGroup;
                            // Compares the item's current key at each level with the key of the
                            // group holding it, from the bottom-level group upward. Example with
                            // two descriptors: the item sits in a bottom-level group keyed B under
                            // a group keyed A. If the second descriptor now gives C for the item,
                            // the keys differ and the item must move.
                            for (int lv = this.GroupInfos.Count - 1; lv >= 0; lv--)
                            {
                                var itemkey = this.GroupInfos[lv].GroupKeyFunction(item);
                                if (parentGroup != null && !object.Equals(itemkey, tempParentGroup.Key))
                                {
                                    forceRemove = true;
                                    break;
                                }
                                tempParentGroup = tempParentGroup.ParentGroupInternal;
                            }

                            // An item that no longer passes the filter is removed as well.
                            if (this.filterFunc != null && !this.filterFunc(item))
                            {
                                forceRemove = true;
                            }

                            // Without forceRemove, the bottom-level group may keep the item in
                            // place and return false. In that case no events are raised and the
                            // edit ends with false.
                            res = parentGroup.ProcessRemovedBottomLevel(item, action, forceRemove);
                            if (res)
                            {
                                this.OnGroupCollectionChanged(new NotifyGroupCollectionChangedEventArgs
                                {
                                    Action = NotifyGroupCollectionChangedAction.Remove,
                                    OldItems = new List<object> { item },
                                    OldStartingIndex = -1
                                });
                            }
                        }
                        else
                        {
                            // When no group is found, the ordinary removal path is tried.
                            res = base.ProcessOnItemAction(item, ItemAction.Remove);
                        }

                        // Only an item that was removed and still passes the filter is inserted
                        // again. Otherwise the method returns false, even when the item was
                        // removed.
                        if (res && action == ItemAction.Edit && QueryableCollectionView.ItemPassesFilter(this.RootGroup.FilterFunc, item))
                        {
                            // Re-inserts through the add path, which places the item by its new
                            // keys and sort position.
                            var res2 = base.ProcessOnItemAction(item, ItemAction.Edit);
                            this.OnGroupCollectionChanged(
                                new NotifyGroupCollectionChangedEventArgs
                                {
                                    Action = NotifyGroupCollectionChangedAction.Add,
                                    NewItems = new List<object> { item },
                                    NewStartingIndex = -1
                                });
                            return res2;
                        }
                        return false;
                    }
            }


            return false;
        }

        /// <summary>
        /// Map from each leaf item to the bottom-level group holding it. It is created on first use
        /// and keyed by the items' own equality.
        /// </summary>
        internal Dictionary<object, QueryableCollectionViewGroup> ListOfParents
        {
            get
            {
                if (this.listOfParents == null)
                {
                    this.listOfParents = new Dictionary<object, QueryableCollectionViewGroup>();
                }

                return this.listOfParents;
            }
        }

        private Dictionary<object, QueryableCollectionViewGroup> listOfParents;

        /// <summary>
        /// The key walk serves to expand the groups on the item's path, which registers their
        /// leaves; its result is not returned. When the walk finds nothing, every group is
        /// expanded. The answer comes only from the map, so null means the item is in no group.
        /// </summary>
        private QueryableCollectionViewGroup FindGroupContainingItem(object item)
        {
            QueryableCollectionViewGroup res = null;
            if (this.ListOfParents.TryGetValue(item, out res))
            {
                return res;
            }

            res = this.FindLastLevelGroupByItem(item);
            if (res == null && this.HasSubgroups)
            {
                foreach (var child in this.Items)
                {
                    ((QueryableCollectionViewGroup)child).LoadRecursive();
                }
            }

            if (this.ListOfParents.TryGetValue(item, out res))
            {
                return res;
            }

            return null;
        }

        /// <summary>
        /// Null items are skipped, and an item already in the map keeps its first group.
        /// </summary>
        internal void AddItemToListOfParents(object item, QueryableCollectionViewGroup qcvg)
        {
            if (item != null && !this.ListOfParents.ContainsKey(item))
            {
                this.ListOfParents.Add(item, qcvg);
            }
        }

        #endregion Methods
    }
}

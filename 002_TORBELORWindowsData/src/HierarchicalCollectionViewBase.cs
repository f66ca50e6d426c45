/*
 * Base for root and child hierarchical views; it builds the flat item list from a sorted BaseView.
 * Each item is wrapped in a HierarchyItem, then filtered and paged per level, and the result
 * recurses into children. CreateView descends only into items the root reports as expanded, while
 * FilterAndSortQueryableSourceCollection descends into all. The compiled filter predicate is taken
 * from the root when element types are compatible. Any filter change clears the root's predicate
 * and every cached children view, and sort changes clear the base view caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
    public abstract class HierarchicalCollectionViewBase : QueryableCollectionView
    {
        #region private fields

        /// <summary>
        /// Cached compiled filter predicate; null means rebuild on next use. On child views the
        /// root's predicate is preferred when element types are compatible.
        /// </summary>
        private Func<object, object> filterItem;
        /// <summary>
        /// Cached sorted source; null means it is rebuilt on next access.
        /// </summary>
        private IEnumerable baseView;

        #endregion private fields

        internal abstract HierarchicalCollectionView RootView { get; }

        public abstract HierarchyDescriptorCollection HierarchyDescriptors { get; }

        protected override bool ShouldInitializeGroupProxy
        {
            get { return false; }
        }

        internal HierarchicalCollectionViewBase(IEnumerable sourceCollection)
            : this(sourceCollection, null)
        {
        }

        internal HierarchicalCollectionViewBase(IEnumerable sourceCollection, Type itemType)
            : base(sourceCollection, itemType)
        {
        }

        internal override void OnElementTypeChanged()
        {
            base.OnElementTypeChanged();
            ClearBaseViewCache();
        }

        internal override IQueryable FilterAndSortQueryableSourceCollection
        {
            get
            {
                // Flattens the whole tree regardless of expand state. Sort is applied to the
                // flattened sequence as a whole, not within each level.
                return
                    CreateHierachyView(this).SelectRecursive(h => h.Children)
                        .Select(h => h.Item)
                        .CastToFirstElementType()
                        .AsQueryable()
                        .Sort(SortDescriptors);
            }
        }

        protected override IQueryable CreateView()
        {
            // Children are included only when the root reports the item as expanded. That call can
            // also update expand state while an ExpandAll or CollapseAll is pending.
            return CreateHierachyView(this)
                .SelectRecursive(h => HierarchicalCollectionView.IsItemExpanded(h.Item, RootView) ? h.Children : Enumerable.Empty<HierarchyItem>())
                .Select(h => h.Item)
                .AsQueryable();
        }

        internal static IEnumerable<HierarchyItem> CreateHierachyView(HierarchicalCollectionViewBase view)
        {
            if (view != null)
            {
                // Constructing each HierarchyItem gets or creates that item's children view
                // through the root.
                var innerView = view.BaseView.Cast<object>().AsEnumerable()
                    .Select(i => new HierarchyItem(i, view));

                if (view.IsFiltered)
                {
                    // An item stays if it matches or if any of its filtered children survive, so
                    // ancestors of a match remain visible. The predicate returns object, hence the
                    // cast to bool.
                    innerView = innerView.Where(h => (bool)view.FilterItem(h.Item) || h.Children.Any());
                }
                // Paging applies per level after filtering: PageIndex 2 with PageSize 10 skips 20
                // items and takes 10. A PageSize of 0 applies no Take.
                if (view.IsPaged)
                {
                    IEnumerable<HierarchyItem> result = innerView;
                    if (view.PageIndex > 0)
                        result = result.Skip(view.PageIndex * view.PageSize);
                    if (view.PageSize > 0)
                        result = result.Take(view.PageSize);
                    return result;
                }
                return innerView;
            }
            // A null view, such as a leaf's children view failing the cast in HierarchyItem,
            // yields no children.
            return Enumerable.Empty<HierarchyItem>();
        }

        internal Func<object, object> FilterItem
        {
            get
            {
                if (this.RootView != null && this.RootView.filterItem != null && RootView.ElementType != null 
                    && ElementType != null)
                {
                    // Example: a root of element type Animal and a child view of element type Dog
                    // are assignable, so the child uses the root's predicate. Unrelated types fall
                    // back to this view's own descriptors.
                    if (RootView.ElementType.IsAssignableFrom(this.ElementType) || ElementType.IsAssignableFrom(RootView.ElementType))
                    {
                        return RootView.filterItem;
                    }
                }

                if (this.filterItem == null)
                {
                    // The predicate is built for this view's ElementType. When there are no filter
                    // descriptors the lambda is null and every item passes.
                    var filterBuilder = new Data.Expressions.FilterDescriptorCollectionExpressionBuilder(Expression.Parameter(ElementType, "item"), FilterDescriptors);
                    var lambda = filterBuilder.CreateFilterExpression();

                    if (lambda != null)
                        this.filterItem = BindingToExpressionHelper.CreateUntypedMemberAccessFunc(lambda);
                    else
                        this.filterItem = item => true;
                }
                return filterItem;
            }
        }

        internal override void OnFilterDescriptorsCollectionChanged(object sender,
                                                            NotifyCollectionChangedEventArgs e)
        {
            ClearFilterItem();
            base.OnFilterDescriptorsCollectionChanged(sender, e);
        }

        internal override void OnFilterDescriptorsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ClearFilterItem();
            base.OnFilterDescriptorsPropertyChanged(sender, e);
        }

        internal override void OnFilterDescriptorsItemChanged(object sender, ItemChangedEventArgs<IFilterDescriptor> e)
        {
            ClearFilterItem();
            base.OnFilterDescriptorsItemChanged(sender, e);
        }

        /// <summary>
        /// Clears the root's cached predicate and every cached children view, so children views are
        /// rebuilt against the new filter on the next enumeration.
        /// </summary>
        private void ClearFilterItem()
        {
            if (RootView != null)
            {
                RootView.filterItem = null;
                RootView.ChildrenViewByItem.Clear();
            }
        }

        internal IEnumerable BaseView
        {
            get
            {
                if (this.baseView == null)
                {
                    // An empty source is used unsorted; otherwise SortDescriptors are applied. The
                    // result is cached until ClearBaseViewCache.
                    if (this.TotalItemCount == 0)
                    {
                        this.baseView = this.QueryableSourceCollection;
                    }
                    else
                    {
                        this.baseView = QueryableSourceCollection.Sort(this.SortDescriptors);
                    }
                }
                return this.baseView;
            }
        }

        internal void ClearBaseViewCache()
        {
            this.baseView = null;
        }

        protected override void RefreshOverride()
        {
            this.ClearBaseViewCache();
            base.RefreshOverride();
        }

        /// <summary>
        /// Used by the expand and collapse path to rebuild each affected view from a fresh base
        /// view.
        /// </summary>
        internal void RefreshCore()
        {
            ClearBaseViewCache();
            base.RefreshOverrideCore();
        }

        internal override void OnSortDescriptorsCollectionChanged(object sender,
                                                          NotifyCollectionChangedEventArgs e)
        {
            this.ClearBaseViewCache();

            var hierarchicalView = this as HierarchicalCollectionView;
            if (hierarchicalView != null)
            {
                // On the root, every cached child view's base view is cleared too, so all levels
                // re-sort under the new descriptors.
                foreach (var childrenView in hierarchicalView.ChildrenViewByItem)
                {
                    var hierarchicalCollectionViewBase = childrenView.Value as HierarchicalCollectionViewBase;
                    if (hierarchicalCollectionViewBase != null)
                    {
                        hierarchicalCollectionViewBase.ClearBaseViewCache();
                    }
                }
            }
            base.OnSortDescriptorsCollectionChanged(sender, e);
        }

        protected override int InternalCount
        {
            // Counts as 0 until RootView is available; the root returns itself, so this only
            // affects child views.
            get { return IsInitialized ? InternalList.Count : 0; }
        }

        public override bool IsGrouped
        {
            get { return false; }
        }

        internal bool IsInitialized
        {
            get { return RootView != null; }
        }

        internal override void InitializeInternalList(IQueryable view)
        {
            // The internal list is a List<T> of the view's element type, created via reflection.
            var type = typeof(List<>).MakeGenericType(view.ElementType);
            SetInternalList((IList)Activator.CreateInstance(type));
        }

        internal override void CreateInternalList()
        {
            // Async operations are allowed only when the view is neither filtered nor sorted.
            this.CanExecuteAsyncOperation = !this.IsFiltered && !this.IsSorted;
            base.CreateInternalList();
        }

        internal override void PopulateInternalList(IQueryable view)
        {
            var list = this.GetInternalList();
            if (list == null)
                return;
            foreach (var item in view)
                list.Add(item);
        }

        /// <summary>
        /// If the source handles the action itself, nothing is done; paged views are repaged.
        /// Otherwise removal args are built before the list is rebuilt and add args after, so each
        /// carries the matching index.
        /// </summary>
        protected override void RefreshOnItemAction(object item,
            ItemAction action)
        {
            if (this.CanSourceCollectionHandleItemAction(action))
                return;

            if (this.IsPaged)
            {
                this.ProcessPagedCollectionChanged();
                return;
            }

            var removeArgs = this.CreateRemovedItemCollectionChangedArgs(action, item);
            this.RefreshInternalLite();
            var addArgs = this.CreateAddedItemCollectionChangedArgs(action, item);
            this.RaiseCollectionChangedOnItemAction(action,
                addArgs, removeArgs);
        }

        /// <summary>
        /// A null event is ignored, Reset refreshes or defers, and paged views are repaged.
        /// Otherwise old indices are taken before the list is rebuilt and new indices after it.
        /// </summary>
        internal override void ProcessSynchronousCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                RefreshOrDefer();
                return;
            }

            if (this.IsPaged)
            {
                this.ProcessPagedCollectionChanged();
                return;
            }

            var start = AdjustOldIndices(args);
            RefreshInternalLite();
            ClearBaseViewCache();
            var end = AdjustNewIndices(args);

            ProcessSynchronousCollectionChangedWithAdjustedArgs(args, start, end);
        }

        /// <summary>
        /// A filter change alters how many items paging can count, so that count is invalidated
        /// before paging and the view are refreshed.
        /// </summary>
        protected override void OnFilterDescriptorsChanged()
        {
            InvalidatePagingDeterminativeItemCount();
            InvalidatePagingAndRefresh();
        }
    }
}

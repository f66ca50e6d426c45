/*
 * Presents a source collection as a flattened tree that can be expanded and collapsed. Each item's
 * children come from the hierarchy descriptor for its depth, and the resulting children views are
 * cached per item in ChildrenViewByItem. Expand state is kept in ExpandedItems and CollapsedItems,
 * plus CollapsedItemsDuringFilter while a filter is active. A pending ExpandAll or CollapseAll
 * mode is applied item by item as the base class's CreateView asks IsItemExpanded during
 * enumeration. ExpandItem and CollapseItem set RequestedState (start index, affected children,
 * action) before raising Reset and clear it afterwards, so INotifyCollectionStateProvider readers
 * see what changed. Source removals and empty resets collapse the affected items and dispose their
 * children views, descendants first.
 */
using TORBELOR.Windows.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes the hierarchical structure of data in a collection
    /// </summary>
    public class HierarchicalCollectionView : HierarchicalCollectionViewBase, INotifyCollectionStateProvider
    {
        #region private fields

        private HierarchyDescriptorCollection hierarchyDescriptors;
        private HashSet<object> expandedItems;
        private HashSet<object> collapsedItemsDuringFilter;
        private Dictionary<object, IHierarchicalChildCollectionView> childrenViewByItem;
        /// <summary>
        /// Selects how IsItemExpanded answers. Expand treats an item as expanded unless it is in
        /// CollapsedItems, Collapse treats it as collapsed unless it is in ExpandedItems, and None
        /// defers to IsItemExpandedCore.
        /// </summary>
        private ExpandCollapseOperation expandOrCollapsePending = ExpandCollapseOperation.None;
        private HashSet<object> collapsedItems;

        #endregion private fields

        #region internal fields

        /// <summary>
        /// Used in place of a null source collection and as the children source of the default
        /// descriptor. It is a QueryableCollection so the base view can query it like any
        /// IQueryable source.
        /// </summary>
        internal static readonly IEnumerable EmptySourceCollection = new QueryableCollection<object>();
        /// <summary>
        /// Used when HierarchyDescriptors is empty; it maps every item to the same empty
        /// collection.
        /// </summary>
        private static readonly HierarchyDescriptor DefaultHierarchyDescriptor = new HierarchyDescriptor(item => EmptySourceCollection);

        #endregion internal fields

        /// <summary>
        /// No descriptors are added and nothing is loaded here, so the pending mode stays None and
        /// expand state comes only from explicit ExpandItem calls.
        /// </summary>
        internal HierarchicalCollectionView(IEnumerable sourceCollection)
            : base(sourceCollection ?? EmptySourceCollection)
        {            
        }

        internal HierarchicalCollectionView(IEnumerable sourceCollection, bool autoLoad, bool autoExpand, IEnumerable<HierarchyDescriptor> hierarchyDescriptors)
            : this(sourceCollection, autoLoad, autoExpand, hierarchyDescriptors, null)
        {
        }

        internal HierarchicalCollectionView(IEnumerable sourceCollection, bool autoLoad, bool autoExpand, IEnumerable<HierarchyDescriptor> hierarchyDescriptors, Type itemType)
            : base(sourceCollection ?? EmptySourceCollection, itemType)
        {

            // AddRange runs with notifications suspended, so
            // OnHierarchyDescriptorsCollectionChanged is not driven by each individual addition.
            // That handler rebuilds every root's children view and raises Reset.
            this.HierarchyDescriptors.SuspendNotifications();
            this.HierarchyDescriptors.AddRange(hierarchyDescriptors);
            this.HierarchyDescriptors.ResumeNotifications();

            // Both operands are plain bools, so | gives the same result as ||. With autoLoad true
            // and autoExpand false, the first load runs in Expand mode and CollapseAll then
            // switches to Collapse. With both false, nothing is loaded here.
            if (autoLoad | autoExpand)
            {
                expandOrCollapsePending = ExpandCollapseOperation.Expand;

                // Set the pending operation first (above), so that the enumerator
                // forces an execute, regardless of whether it should on open or not
                int dummy = this.Count;

	            // CollapseAll clears the explicit sets and refreshes in Collapse mode, so autoLoad
	            // without autoExpand ends with every item collapsed.
	            if( !autoExpand )
	            {
		            this.CollapseAll();
	            }
            }
        }

        /// <summary>
        /// The root view is its own root; children views reach the shared expand state and children
        /// cache through this property.
        /// </summary>
        internal override HierarchicalCollectionView RootView
        {
            get { return this; }
        }

        //for the expanding and collapsing to work properly, we need a children-collection for each root even if
        //it has no children
        private void CreateChildrenCollectionsForRoots()
        {
            // Each root's entry is overwritten with a fresh level-0 view, so roots pick up the
            // current descriptor set even if a view already existed.
            foreach (var root in SourceCollection)
            {
                this.ChildrenViewByItem[root] = CreateChildrenView(root, null);
            }
            var args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            OnCollectionChanged(args);
        }

        #region Public properties

        /// <summary>
        /// Uses the default comparer, so items that are Equal share expand state.
        /// ChildrenViewByItem instead keys by IdentityEqualityComparer.
        /// </summary>
        private HashSet<object> ExpandedItems
        {
            get
            {
                if (this.expandedItems == null)
                    this.expandedItems = new HashSet<object>();
                return this.expandedItems;
            }
        }

        private HashSet<object> CollapsedItems
        {
            get
            {
                if (this.collapsedItems == null)
                    this.collapsedItems = new HashSet<object>();
                return this.collapsedItems;
            }
        }

        /// <summary>
        /// While a filter is active, an item with visible children counts as expanded unless it is
        /// listed here. This keeps ExpandedItems unchanged for when the filter is removed.
        /// </summary>
        private HashSet<object> CollapsedItemsDuringFilter
        {
            get
            {
                if (this.collapsedItemsDuringFilter == null)
                {
                    this.collapsedItemsDuringFilter = new HashSet<object>();
                }
                return this.collapsedItemsDuringFilter;
            }
        }

        internal Dictionary<object, IHierarchicalChildCollectionView> ChildrenViewByItem
        {
            get
            {
                if (this.childrenViewByItem == null)
                {
                    // Capacity starts at 2048 entries. Every root and every enumerated child gets
                    // an entry, including leaves.
                    this.childrenViewByItem = new Dictionary<object, IHierarchicalChildCollectionView>(2048, new IdentityEqualityComparer<object>());
                }
                return this.childrenViewByItem;
            }
        }

        public override HierarchyDescriptorCollection HierarchyDescriptors
        {
            get
            {
                // Creating the collection also subscribes the change handlers, so a later
                // descriptor change rebuilds the roots' children views.
                if (this.hierarchyDescriptors == null)
                    this.InitializeHierarchyDescriptors();
                return this.hierarchyDescriptors;
            }
        }

       

        private void InitializeHierarchyDescriptors()
        {
            this.hierarchyDescriptors = new HierarchyDescriptorCollection();
            this.hierarchyDescriptors.CollectionChanged += OnHierarchyDescriptorsCollectionChanged;
            this.hierarchyDescriptors.ItemChanged += OnHierarchyDescriptorsItemChanged;
        }
        
        #endregion Public properties

        /// <summary>
        /// In a pending mode the answer can change state. After ExpandAll, collapsing item A puts A
        /// in CollapsedItems, so A reads false while an untouched item B reads true and is also
        /// removed from CollapsedItemsDuringFilter.
        /// </summary>
        internal bool IsItemExpanded(object item)
        {
            switch (expandOrCollapsePending)
            {
                case ExpandCollapseOperation.Expand:
                    if (CollapsedItems.Contains(item) == true)
                        return false;

                    // Expand the item now, since we refresh the internal list
                    // while enumerator is being iterated, this is important
                    ExpandItemCore(item);

                    return true;

                case ExpandCollapseOperation.Collapse:
                    if (ExpandedItems.Contains(item) == true)
                        return true;

                    // Collapse the item now, for similar reasons as expand
                    CollapseItemCore(item);

                    return false;
                default:
                    return IsItemExpandedCore(item);
            }
        }

        /// <summary>
        /// Same decision as the instance overload, run against the given view. The base class's
        /// CreateView calls it with RootView so child views share the root's expand state.
        /// </summary>
        internal static bool IsItemExpanded(object item, HierarchicalCollectionView view)
        {
            switch (view.expandOrCollapsePending)
            {
                case ExpandCollapseOperation.Expand:
                    if (view.CollapsedItems.Contains(item) == true)
                        return false;

                    // Expand the item now, since we refresh the internal list
                    // while enumerator is being iterated, this is important
                    view.ExpandItemCore(item);

                    return true;

                case ExpandCollapseOperation.Collapse:
                    if (view.ExpandedItems.Contains(item) == true)
                        return true;

                    // Collapse the item now, for similar reasons as expand
                    view.CollapseItemCore(item);

                    return false;
                default:
                    return view.IsItemExpandedCore(item);
            }
        }

        /// <summary>
        /// While filtered, an item whose children view is an empty HierarchicalChildCollectionView
        /// reads collapsed, because nothing would show under it. Any other item reads expanded
        /// unless it is in CollapsedItemsDuringFilter. Without a filter, only membership in
        /// ExpandedItems counts.
        /// </summary>
        private bool IsItemExpandedCore(object item)
        {
            if(this.IsFiltered && item != null)
            {
                IHierarchicalChildCollectionView childView;
                ChildrenViewByItem.TryGetValue(item, out childView);
                var childViewAsCollectionView = childView as HierarchicalChildCollectionView;
                if (childViewAsCollectionView != null)
                {
                    if (childViewAsCollectionView.IsEmpty)
                    {
                        // the item might not be visible after filtering, check if it's children-view is empty
                        return false;
                    }
                }
                
                return !CollapsedItemsDuringFilter.Contains(item);    
            }

            return ExpandedItems.Contains(item);
        }

        /// <summary>
        /// A null item or an already expanded item is ignored. Otherwise the item is added to
        /// ExpandedItems and removed from CollapsedItems, so the None, Expand and Collapse modes
        /// all report it as expanded.
        /// </summary>
        internal void ExpandItem(object item)
        {
            if (item == null)
            {
                return;
            }
            if (!this.IsItemExpanded(item))
            {
                ExpandItemCore(item);

                ExpandedItems.Add(item);
                CollapsedItems.Remove(item);
                IHierarchicalChildCollectionView childrenView;
                // Without a cached children view the item is only marked expanded; no refresh or
                // notification follows.
                if (ChildrenViewByItem.TryGetValue(item, out childrenView))
                {
                    var hierarchicalChildCollectionView = childrenView as HierarchicalChildCollectionView;
                    if (hierarchicalChildCollectionView != null)
                    {
                        // Enumerating the children gets or creates each child's own view with this
                        // view as parent, so the next level can be queried once it shows.
                        foreach (var i in hierarchicalChildCollectionView)
                        {
                            GetOrCreateChildrenView(i, hierarchicalChildCollectionView);
                        }
                    }

                    var handler = childrenView as HierarchicalCollectionViewBase;
                    if (handler != null)
                    {
                        // Children appear right after the item: an item at flat index 4 gives
                        // StartIndex 5. UpdateItems lists the children to insert.
                        this.RequestedState = new NotifyCollectionState
                        {
                            StartIndex = IndexOf(item) + 1,
                            UpdateItems = handler.ToObjectList(),
                            Operation = NotifyCollectionAction.Expand
                        };
                    }
                    else if (childrenView is SingleItemHierarchicalCollectionView)
                    {
                        // A single-item view has no children to show, so the expand is reported
                        // with an empty item list.
                        this.RequestedState = new NotifyCollectionState
                        {
                            StartIndex = IndexOf(item) + 1,
                            UpdateItems = Enumerable.Empty<object>(),
                            Operation = NotifyCollectionAction.Expand
                        };
                    }

                    RefreshOnExpandCollapse(childrenView);
                }
            }
        }

        private void ExpandItemCore(object item)
        {
            CollapsedItemsDuringFilter.Remove(item);
        }

        /// <summary>
        /// RequestedState is cleared only after the Reset is raised, so handlers of that Reset can
        /// read it and later unrelated Resets carry no expand details.
        /// </summary>
        private void RefreshOnExpandCollapse(IHierarchicalChildCollectionView expandedView)
        {
            RefreshViewAndParents(expandedView);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            this.RequestedState = new NotifyCollectionState();
        }

        private static void RefreshViewAndParents(IHierarchicalChildCollectionView childView)
        {
            var hierarchicalChildCollectionView = childView as HierarchicalChildCollectionView;
            if (hierarchicalChildCollectionView != null)
            {
                hierarchicalChildCollectionView.RefreshCore();
            }
            // Each entry in Parents is cast in the foreach, so every parent must be a
            // HierarchicalChildCollectionView.
            foreach (HierarchicalChildCollectionView parentView in childView.Parents)
            {
                parentView.RefreshCore();
            }
            // The root is refreshed last so its flat list is rebuilt from the already refreshed
            // child views.
            childView.RootView.RefreshCore();
        }

        internal override void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // When the source is itself a state provider, its state is forwarded for the duration
            // of base processing and then cleared.
            var requestedStateProvider = SourceCollection as INotifyCollectionStateProvider;
            if (requestedStateProvider != null)
            {
                this.RequestedState = requestedStateProvider.RequestedState;
            }
            
            base.OnSourceCollectionChanged(sender, args);

            this.RequestedState = new NotifyCollectionState();
        }

        /// <summary>
        /// Mirrors ExpandItem. A null item or an item that is not expanded is ignored; otherwise
        /// the item moves from ExpandedItems to CollapsedItems.
        /// </summary>
        internal void CollapseItem(object item)
        {
            if (item == null)
            {
                return;
            }
            if (this.IsItemExpanded(item))
            {
                IHierarchicalChildCollectionView storedView;
                ChildrenViewByItem.TryGetValue(item, out storedView);
                var hierarchicalChildCollectionView = storedView as HierarchicalChildCollectionView;
                if (hierarchicalChildCollectionView != null)
                {
                    // Captured before CollapseItemCore changes state, so UpdateItems lists the
                    // children that are shown right now and must be removed from StartIndex on.
                    this.RequestedState = new NotifyCollectionState
                    {
                        StartIndex = IndexOf(item) + 1,
                        UpdateItems = hierarchicalChildCollectionView.ToObjectList(),
                        Operation = NotifyCollectionAction.Collapse
                    };
                }

                CollapseItemCore(item);
                
                CollapsedItems.Add(item);
                ExpandedItems.Remove(item);
                
                // Only a HierarchicalChildCollectionView triggers a refresh and Reset. For any
                // other children view the new state takes effect on the next enumeration.
                if (hierarchicalChildCollectionView != null)
                {
                    RefreshOnExpandCollapse(hierarchicalChildCollectionView);
                }
            }
        }

        /// <summary>
        /// While filtered, the collapse is recorded in CollapsedItemsDuringFilter and ExpandedItems
        /// is left as it was. Otherwise the item is dropped from ExpandedItems.
        /// </summary>
        private void CollapseItemCore(object item)
        {
            if (IsFiltered)
            {
                CollapsedItemsDuringFilter.Add(item);
            }
            else
            {
                ExpandedItems.Remove(item);
            }
        }

        /// <summary>
        /// A Reset is raised only if the removed item was expanded, since only then were its
        /// children part of the flat list.
        /// </summary>
        private void CollapseOnSourceRemove(object item)
        {
            if (this.IsItemExpanded(item))
            {
                CollapseItemCore(item);
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        #region Event handlers

        private void OnHierarchyDescriptorsItemChanged(object sender, ItemChangedEventArgs<HierarchyDescriptor> e)
        {
        }

        private void OnHierarchyDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CreateChildrenCollectionsForRoots();
        }

        #endregion Event handlers

        internal override void ProcessCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (args.Action == NotifyCollectionChangedAction.Remove ||
                args.Action == NotifyCollectionChangedAction.Replace)
            {
                // OldItems is set for Remove and Replace events. Only the old items are handled
                // here; new items get children views when they are first enumerated.
                var oldItemsCount = args.OldItems.Count;
                for (int i = 0; i < oldItemsCount; i++)
                {
                    var removedItem = args.OldItems[i];
                    CollapseOnSourceRemove(removedItem);
                    RemoveChildrenView(removedItem);
                }
            }
            else if (args.Action == NotifyCollectionChangedAction.Reset && SourceCollection.Count() == 0)
            {
                // Views are disposed deepest level first, so each child view is disposed before
                // its parent. A Reset over a non-empty source keeps the cache.
                foreach (var kv in ChildrenViewByItem.OrderByDescending(kv => kv.Value.Level))
                {
                    CollapseOnSourceRemove(kv.Key);
                    var disposable = kv.Value as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
                ChildrenViewByItem.Clear();
            }
            base.ProcessCollectionChanged(args);
        }

        private void RemoveChildrenView(object removedItem)
        {
            if (removedItem == null)
            {
                return;
            }
            IHierarchicalChildCollectionView view;
            ChildrenViewByItem.TryGetValue(removedItem, out view);
            if (view != null)
            {
                RemoveViewAndDisposeRecursive(view);
            }
        }

        /// <summary>
        /// Depth-first: descendants are removed and disposed before the view itself. ToList takes a
        /// snapshot because the recursion removes entries from the dictionary being queried.
        /// </summary>
        private void RemoveViewAndDisposeRecursive(IHierarchicalChildCollectionView view)
        {
            foreach (var v in ChildrenViewByItem.Values.Where(v => v.ParentView == view).ToList())
            {
                RemoveViewAndDisposeRecursive(v);
            }
            ChildrenViewByItem.Remove(view.Item);

            var disposable = view as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        internal override bool ShouldAdjustCollectionChangedArgs
        {
            get { return true; }
        }

        /// <summary>
        /// The root view is not a HierarchicalChildCollectionView, so the cast yields null and the
        /// children view is created at level 0.
        /// </summary>
        internal IHierarchicalChildCollectionView GetChildrenView(object item, HierarchicalCollectionViewBase parentView)
        {
            return GetOrCreateChildrenView(item, parentView as HierarchicalChildCollectionView);
        }

        /// <summary>
        /// Lookup only; returns null for a null item or an item with no cached view and never
        /// creates one.
        /// </summary>
        internal IHierarchicalChildCollectionView GetChildrenView(object item)
        {
            IHierarchicalChildCollectionView childrenView = null;
            if (item != null)
                ChildrenViewByItem.TryGetValue(item, out childrenView);

            return childrenView;
        }

        /// <summary>
        /// Returns null for a null item. Otherwise it creates and caches a view on a miss.
        /// </summary>
        private IHierarchicalChildCollectionView GetOrCreateChildrenView(object item, HierarchicalChildCollectionView parentView)
        {
            if (item == null)
            {
                return null;
            }
            IHierarchicalChildCollectionView childrenView;
            if(!this.ChildrenViewByItem.TryGetValue(item, out childrenView))
            {
                childrenView = CreateChildrenView(item, parentView);
                this.ChildrenViewByItem[item] = childrenView;
            }

            // A cached view built under a different parent is replaced by a new one under the
            // current parent, so Level and ParentView match where the item is being shown.
            if(childrenView.ParentView != parentView)
            {
                childrenView = CreateChildrenView(item, parentView);
                this.ChildrenViewByItem[item] = childrenView;
            }

            return childrenView;
        }

        internal IHierarchicalChildCollectionView CreateChildrenView(object item, HierarchicalChildCollectionView parentView)
        {
            // An item under the root gets level 0; an item under a level-1 view gets level 2 and
            // so uses descriptor 2 if one exists.
            int level = parentView == null ? 0 : parentView.Level + 1;

            var childrenView = this.GetHierarchyDescriptorForLevel(level).CompiledHierarchySelector(item);
            // A null children source marks a leaf, which is represented by a
            // SingleItemHierarchicalCollectionView.
            if (childrenView == null)
            {
                return new SingleItemHierarchicalCollectionView(parentView, this, item);
            }

            return new HierarchicalChildCollectionView(childrenView, parentView, this, item);
        }

        /// <summary>
        /// The old view is disposed and replaced under the same parent. An item with no cached view
        /// is rebuilt at level 0. A null item only refreshes the root.
        /// </summary>
        internal void RecreateChildrenViewByItem(object item)
        {
            HierarchicalChildCollectionView parent = null;
            if (item != null)
            {
                if (ChildrenViewByItem.ContainsKey(item))
                {
                    parent = ChildrenViewByItem[item].ParentView;
                    var oldDisposable = ChildrenViewByItem[item] as IDisposable;
                    if (oldDisposable != null)
                    {
                        oldDisposable.Dispose();
                    }
                }
                ChildrenViewByItem[item] = CreateChildrenView(item, parent);
            }
            // Only the parent view is refreshed when one exists, which rebuilds that branch;
            // otherwise the whole root is refreshed.
            if (parent != null)
            {
                parent.Refresh();
            }
            else
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Levels beyond the list reuse the last descriptor. With two descriptors, level 0 uses
        /// [0], level 1 and level 5 both use [1]; with none, DefaultHierarchyDescriptor applies.
        /// </summary>
        private HierarchyDescriptor GetHierarchyDescriptorForLevel(int level)
        {
            if (this.HierarchyDescriptors.Count > level)
                return this.HierarchyDescriptors[level];

            if (this.HierarchyDescriptors.Count > 0)
                return this.HierarchyDescriptors[this.HierarchyDescriptors.Count - 1];

            return DefaultHierarchyDescriptor;
        }

        #region Expand/Collapse World

        private enum ExpandCollapseOperation
        {
            Expand,
            Collapse,
            None
        }

        /// <summary>
        /// Clearing both sets drops all per-item exceptions, so every item reads expanded on the
        /// next enumeration. Entries in CollapsedItemsDuringFilter are removed as each item is
        /// visited.
        /// </summary>
        internal void ExpandAll()
        {
            this.expandOrCollapsePending = ExpandCollapseOperation.Expand;
            ExpandedItems.Clear();
            CollapsedItems.Clear();
            this.Refresh();
        }

        /// <summary>
        /// With ExpandedItems cleared, every visited item reads collapsed. While filtered, each
        /// visited item is also added to CollapsedItemsDuringFilter.
        /// </summary>
        internal void CollapseAll()
        {
            this.expandOrCollapsePending = ExpandCollapseOperation.Collapse;
            ExpandedItems.Clear();
            CollapsedItems.Clear();
            this.Refresh();
        }

        #endregion Expand/Collapse World

        /// <summary>
        /// An item whose cached view has a parent view belongs to that child collection, so removal
        /// goes there. Roots, and items without a cached view, are removed through the base view.
        /// </summary>
        public override void Remove(object item)
        {
            var childrenView = GetChildrenView(item);
            if (childrenView != null && childrenView.ParentView != null)
            {
                childrenView.ParentView.Remove(item);
            }
            else
            {
                base.Remove(item);
            }
        }
        /// <summary>
        /// A Collection&lt;T&gt; that also exposes IQueryable by delegating to a queryable built
        /// over itself, so the empty source can go through the base view's query path.
        /// </summary>
        private class QueryableCollection<T> : Collection<T>, IQueryable


        {
            private readonly IQueryable<T> queryable;

            public QueryableCollection()
            {
                // Queryable.AsQueryable wraps this collection as an EnumerableQuery without
                // copying it, so the queryable reflects the current contents.
                this.queryable = this.AsQueryable();
            }

            Type IQueryable.ElementType
            {
                get { return this.queryable.ElementType; }
            }

            IQueryProvider IQueryable.Provider
            {
                get { return this.queryable.Provider; }
            }

            Expression IQueryable.Expression
            {
                get { return this.queryable.Expression; }
            }
        }

        #region INotifyCollectionStateProvider Members

        /// <summary>
        /// Starts as the default struct value: index 0, no items and the default action.
        /// RefreshOnExpandCollapse and OnSourceCollectionChanged reset it to that value after use.
        /// </summary>
        private NotifyCollectionState RequestedState
        {
            get;
            set;
        }

        #region INotifyCollectionStateProvider Explicit Interface Implementation

	    /// <summary>
	    /// Exposes the same state through the interface, so another view can read it when this view
	    /// is its source.
	    /// </summary>
	    NotifyCollectionState INotifyCollectionStateProvider.RequestedState
        {
            get { return RequestedState; }
            set { RequestedState = value; }
        }

        #endregion

        #endregion
    }
}

/*
 * Wraps any IEnumerable in an IQueryable and builds a view query from it. The query applies
 * filter, sort, projection, grouping and paging descriptors in that order, and its result is
 * materialized lazily into an internal keyed list, on a background worker when asynchronous.
 * Changing any descriptor collection invalidates paging and refreshes the view, or only marks
 * NeedsRefresh while a DeferRefresh scope is open. Change notifications from the source arrive
 * through a weak event subscription and are re-indexed, projected and counted. They are then
 * applied to the internal list or the group tree and re-raised as CollectionChanged with the
 * current item adjusted. Adding, editing and removing go through the source list or through its
 * reflected Add and Remove methods, and page counts come from a cached filtered and grouped count.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Data;

using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Data.Expressions;
using IDynamicMetaObjectProvider = System.Dynamic.IDynamicMetaObjectProvider;
using IQueryable = System.Linq.IQueryable;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a view implementing a data collection that supports filtering, grouping, sorting, and paging.
    /// </summary>
    public class QueryableCollectionView : ICollectionView, INotifyCollectionChanged, INotifyPropertyChanged, IPagedCollectionView, IWeakEventListener<NotifyCollectionChangedEventArgs>, IWeakEventListener<CurrentChangingEventArgs>, IQueryableCollectionView, IItemProperties, IDisposable, IEditableCollectionView, IEditableCollectionViewAddNewItem
    {
        /// <summary>
        /// Weak subscription to the source's CollectionChanged, kept so Dispose can unsubscribe;
        /// stays null when the source does not implement INotifyCollectionChanged.
        /// </summary>
        private WeakEvent.WeakEventToken<NotifyCollectionChangedEventArgs> collectionChangedToken;
        /// <summary>
        /// The raw source passed to the constructor; it is never replaced, only re-wrapped into a
        /// new queryable when its element type changes.
        /// </summary>
        private readonly IEnumerable sourceCollection;
        private Type elementType;
        /// <summary>
        /// Queryable built by QueryableFactory from sourceCollection and ItemType; the
        /// QueryableSourceCollection getter rebuilds it whenever it is null, and Dispose clears it.
        /// </summary>
        private IQueryable queryableSourceCollection;
        /// <summary>
        /// Materialized items of the view (a KeyedCollection when built here); null means the next
        /// InternalList read rebuilds it from QueryableView, and RefreshOverrideCore sets it to
        /// null for exactly that reason.
        /// </summary>
        private IList internalList;
        /// <summary>
        /// Cached result of CreateView; InvalidateView clears it so the next QueryableView read
        /// composes a new query from the current descriptors.
        /// </summary>
        private IQueryable queryableView;
        private CultureInfo culture;
        private CompositeFilterDescriptorCollection filterDescriptors;
        private SortDescriptorCollection sortDescriptors;
        private SelectDescriptorCollection selectDescriptors;
        private GroupDescriptorCollection groupDescriptors;
        /// <summary>
        /// In-memory predicate compiled from FilterDescriptors for ElementType, used to test single
        /// items arriving through change notifications and item actions without re-running the
        /// whole query; null when no filter is active.
        /// </summary>
        private Func<object, bool> filterFunc;
        /// <summary>
        /// Read-only wrapper handed out as Groups; EnsureRootGroup points it at the root group's
        /// items and the RootQCVGGroup setter clears it.
        /// </summary>
        private readonly ReadOnlyObservableCollectionProxy groupsProxy;
        private Type itemType;
        private Func<BackgroundWorker> backgroundWorkerCreatorFunc;
        /// <summary>
        /// Lazily built group tree; assigning null through RootQCVGGroup forces EnsureRootGroup to
        /// rebuild it on the next read.
        /// </summary>
        private QueryableCollectionViewGroupRoot rootQCVGGroup;
        /// <summary>
        /// While true, OnCollectionChanged raises nothing, grouped item actions are skipped and
        /// grouped source changes are ignored; it is a plain flag, so nested suspend and resume
        /// calls do not count.
        /// </summary>
        private bool notificationsSuspended;
        private bool isLoading;
        /// <summary>
        /// Bit set holding deferred paging state (IsMoveToPageDeferred, IsUpdatePageSizeDeferred)
        /// and IsPageChanging, read and written only through CheckFlag and SetFlag.
        /// </summary>
        private CollectionViewFlags flags;
        private bool isDisposed;
        private object currentItem;
        /// <summary>
        /// Set by AdjustCurrencyForRemove or AdjustCurrencyReplace when the change hits the current
        /// position; ProcessSynchronousCollectionChangedWithAdjustedArgs consumes it after raising
        /// events and moves currency off the removed element.
        /// </summary>
        private bool currentItemWasRemoved;
        /// <summary>
        /// Nesting depth of open DeferRefresh scopes; refresh is deferred while it is above zero
        /// and EndDefer acts only when it returns to zero.
        /// </summary>
        private int deferLevel;
        /// <summary>
        /// Marks that the parameterless constructor lookup for ElementType has run, so
        /// itemConstructorInfo (possibly null) is reused instead of being looked up again.
        /// </summary>
        private bool isItemConstructorValid;
        private ConstructorInfo itemConstructorInfo;
        private NewItemPlaceholderPosition newItemPlaceholderPosition;
        private object currentAddItem;
        private object currentEditItem;
        /// <summary>
        /// When false, ItemProperties recomputes the property list on every read instead of
        /// returning the cache.
        /// </summary>
        private bool itemPropertiesAreInitialized;
        private ReadOnlyCollection<ItemPropertyInfo> itemProperties;
        private SortDescriptionCollection sortDescriptions;
        private ObservableCollection<GroupDescription> groupDescriptions;
        /// <summary>
        /// When true and the source is not an ICollectionView, InitializeCurrentItem makes the
        /// first source item current; when false, currency starts before the first item.
        /// </summary>
        private bool isDefaultFirst = true;
        /// <summary>
        /// Text of the last filter expression built in OnFilterDescriptorsChanged; a descriptor
        /// event is followed by a refresh only when the newly built expression text differs from
        /// it, and it starts empty.
        /// </summary>
        private string lastFilteringExpressionCache = string.Empty;
        /// <summary>
        /// -1 means not counted yet; the constructor sets it through UpdateTotalItemCount before
        /// currency is initialized.
        /// </summary>
        private int totalItemCount = -1;
        private int itemCount = -1;
        /// <summary>
        /// Cached filtered and grouped source count used for paging; -1 means
        /// GetPagingDeterminativeItemCount runs again on the next read.
        /// </summary>
        private int pagingDeterminativeItemCount = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryableCollectionView" /> class with the specified collection of items.
        /// </summary>
        /// <param name="source">The collection of items used when instantiating the QueryableCollectionView.</param>
        public QueryableCollectionView(IEnumerable source)
            : this(source, null)
        {
        }

        public bool IsDefaultFirst
        {
            // Read only by InitializeCurrentItem, so changing it after construction affects only
            // later calls of that method.
            get { return isDefaultFirst; }
            set { isDefaultFirst = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryableCollectionView" /> class with the specified collection of items.
        /// </summary>
        /// <param name="sourceCollection">The collection of items used when instantiating the QueryableCollectionView.</param>
        /// <param name="itemType">The type of items/entities in the resulting collection.</param>
        public QueryableCollectionView(IEnumerable sourceCollection, Type itemType)
            : this(sourceCollection, itemType, true)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="QueryableCollectionView" /> class with the specified collection of items.
        /// </summary>
        /// <param name="sourceCollection">The collection of items used when instantiating the QueryableCollectionView.</param>
        /// <param name="itemType">The type of items/entities in the resulting collection.</param>
        /// <param name="isdefaultFirst"></param>
        public QueryableCollectionView(IEnumerable sourceCollection, Type itemType, bool isdefaultFirst)
        {
            // Stored first because InitializeCurrentItem, called further down, reads it.
            this.isDefaultFirst = isdefaultFirst;
            if (sourceCollection == null)
            {
                // A null source is rejected before any field is set, so no partly built view
                // exists.
                throw new ArgumentNullException("sourceCollection");
            }
            this.CanSort = true;
            // The ItemType setter pushes the type straight into ElementType;
            // InitializeQueryableSourceCollection below then builds the queryable and re-derives
            // ElementType from the effective type.
            this.ItemType = itemType;
            this.sourceCollection = sourceCollection;
            this.InitializeQueryableSourceCollection();
            // Subscribes only when the source raises change notifications; otherwise the view
            // updates only through Refresh and its own add, edit and remove calls.
            this.HandleINotifyCollectionChanged(sourceCollection as INotifyCollectionChanged);
            // The total count is computed before currency because InitializeCurrentItem uses
            // TotalItemCount to tell an empty source apart.
            this.UpdateTotalItemCount();
            // PageIndex -1 means no page is selected; paging starts only once PageSize is set
            // above zero.
            this.cachedPageIndex = -1;
            this.PageIndex = -1;
            this.InitializeCurrentItem();
            // The proxy is created last and only when ShouldInitializeGroupProxy allows it; Groups
            // and the group tree depend on it being present.
            if (this.ShouldInitializeGroupProxy)
            {
                this.groupsProxy = new ReadOnlyObservableCollectionProxy();
            }
        }

        internal void InitializeCurrentItem()
        {
            // An empty source gives (null, -1), which SetCurrent turns into both
            // IsCurrentBeforeFirst and IsCurrentAfterLast being true.
            if (this.TotalItemCount > 0)
            {
                // A source that is itself a collection view keeps its own current item and
                // position, so both views start aligned.
                ICollectionView sourceCollectionView = this.sourceCollection as ICollectionView;
                if (sourceCollectionView != null)
                {
                    this.SetCurrent(sourceCollectionView.CurrentItem, sourceCollectionView.CurrentPosition);
                }
                else if (this.isDefaultFirst)
                {
                    this.SetCurrent(this.GetFirstItem(), 0);
                }
                else
                {
                    this.SetCurrent(null, -1);
                }
            }
            else
            {
                this.SetCurrent(null, -1);
            }
        }

        /// <summary>
        /// Set by GetFirstItem when no source list can supply an item; PopulateInternalList then
        /// makes the first materialized item current and clears the flag.
        /// </summary>
        private bool NeedRefreshCurrentItem { get; set; }

        private object GetFirstItem()
        {
            // Reads raw source order at index 0, not the view, so the first item is taken from the
            // source list before any filter, sort or paging is applied.
            if (this.SourceList != null && this.SourceList.Count > 0)
            {
                return this.SourceList[0];
            }
            // Sources without a list cannot be indexed yet, so choosing the first item is
            // postponed until the internal list is populated.
            this.NeedRefreshCurrentItem = true;
            return null;
        }

        private void HandleINotifyCollectionChanged(INotifyCollectionChanged notifyCollectionChanged)
        {
            if (notifyCollectionChanged == null)
            {
                return;
            }
            // Events come back through the IWeakEventListener.ReceiveWeakEvent implementation, and
            // the token is kept for Dispose.
            this.collectionChangedToken = WeakEvent.Subscribe<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>("CollectionChanged", notifyCollectionChanged, this);
            // Makes CanSourceCollectionHandleItemAction true for Add and Remove, so this view
            // waits for the source's own event instead of applying those item actions itself.
            this.SourceCollectionSupportsNotifications = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the view needs to be refreshed.
        /// </summary>
        /// 
        /// <returns>
        /// true if the view needs to be refreshed; otherwise, false.
        /// </returns>
        public bool NeedsRefresh { get; set; }

        /// <summary>
        /// Gets the collection of items that QueryableCollectionView is derived from.
        /// </summary>
        /// <value>The source collection.</value>
        public IEnumerable SourceCollection
        {
            get
            {
                // Returns the constructor argument as given, not the filtered or projected view.
                return this.sourceCollection;
            }
        }

        internal virtual IQueryable FilterAndSortQueryableSourceCollection
        {
            get
            {
                // Filter and sort only, without projection, grouping or paging; unlike Sort, this
                // path applies SortDescriptors even when CanSort is false.
                IQueryable queryableSourceCollection = this.QueryableSourceCollection.Where(this.FilterDescriptors).Sort(this.SortDescriptors);
                return queryableSourceCollection;
            }
        }

        /// <summary>
        /// Gets an IQueryable query of the source collection.
        /// </summary>
        public virtual IQueryable QueryableSourceCollection
        {
            get
            {
                // Rebuilt on demand whenever the field is null, including after Dispose has
                // cleared it.
                if (this.queryableSourceCollection == null)
                {
                    this.InitializeQueryableSourceCollection();
                }
                return this.queryableSourceCollection;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the QueryableCollectionView supports filtering.
        /// </summary>
        public virtual bool CanFilter
        {
            get
            {
                // Filtering is handled through FilterDescriptors; the Filter predicate setter
                // throws instead.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the QueryableCollectionView supports grouping.
        /// </summary>
        public virtual bool CanGroup
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the QueryableCollectionView supports sorting.
        /// </summary>
        public virtual bool CanSort { get; internal set; }

        /// <summary>
        /// Gets or sets the culture to use during filtering and sorting.
        /// </summary>
        public virtual CultureInfo Culture
        {
            get
            {
                // Only stored and announced here; changing it raises PropertyChanged but does not
                // refresh the view by itself.
                return this.culture;
            }
            set
            {
                if (this.culture != value)
                {
                    this.culture = value;
                    this.OnPropertyChanged("Culture");
                }
            }
        }

        /// <summary>
        /// Gets a read-only collection of groups created from applying grouping descriptors to the source collection.
        /// </summary>
        /// <value>If the collection is not grouped, <c>null</c> is returned.</value>
        public ReadOnlyObservableCollection<object> Groups
        {
            get
            {
                // Returns null while not grouped, which includes the whole time IsLoading is true,
                // because IsGrouped reports false during a background load.
                if (!this.IsGrouped)
                {
                    return null;
                }

                // Builds the group tree on first use, which can materialize the internal list.
                this.EnsureRootGroup();
                return this.groupsProxy.ReadOnlyCollection;
            }
        }

        /// <summary>
        /// Gets the element at the index specified.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object this[int index]
        {
            get
            {
                // Goes through GetItemAt, so an out-of-range index throws
                // ArgumentOutOfRangeException.
                return this.GetItemAt(index);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the resulting collection is empty.
        /// </summary>
        /// <value><c>true</c> if the resulting collection is empty; otherwise, <c>false</c>.</value>
        public bool IsEmpty
        {
            get
            {
                // When filtered, emptiness comes from the materialized view; otherwise from the
                // raw source count, which needs no materialization.
                return this.IsFiltered ? (this.InternalCount == 0) : (this.TotalItemCount == 0);
            }
        }

        /// <summary>
        /// Determines whether the specified item is in the resulting collection.
        /// </summary>
        /// <param name="item"> The item being searched for.</param>
        /// <returns> <c>true</c> if the item is in the resulting collection; otherwise, <c>false</c>.</returns>
        public bool Contains(object item)
        {
            // Throws while refresh is deferred; a null item or an item whose type is not
            // compatible with ElementType returns false without any index lookup.
            this.VerifyRefreshNotDeferred();
            return this.IsObjectCompatible(item) && (this.IndexOf(item) >= 0);
        }

        private bool IsObjectCompatible(object item)
        {
            // Compares against ElementType, which is the projected type when select descriptors
            // are active, so raw source items can fail this test.
            return (item != null) && item.GetType().IsCompatibleWith(this.ElementType);
        }

        /// <summary>
        /// Reloads the source, applying any sorts, filters or grouping.
        /// </summary>
        public void Refresh()
        {
            // Refreshes through the same path as a source Reset notification, so synchronous and
            // asynchronous modes both apply.
            this.OnRefresh();
        }

        internal virtual void OnRefresh()
        {
            // The source may have changed behind the view, so the paging count is recomputed
            // before the Reset is processed.
            this.InvalidatePagingDeterminativeItemCount();
            var eventArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            this.ProcessCollectionChanged(eventArgs);
        }

        /// <summary>
        /// Gets an enumerator for enumerating the items of the final resulting collection.
        /// </summary>
        /// <returns>An enumerator that enumerates the items in the resulting collection.</returns>
        public virtual IEnumerator GetEnumerator()
        {
            // Enumerating materializes InternalList; in asynchronous mode this may start a
            // background load and enumerate the list as it is at that moment, possibly still
            // empty.
            return this.InternalList.GetEnumerator();
        }

        /// <summary>
        /// Gets the collection of descriptors used for sorting the data.
        /// </summary>
        public virtual SortDescriptorCollection SortDescriptors
        {
            get
            {
                // Created on first read and hooked so that every item or collection change
                // invalidates paging and refreshes; Dispose unhooks these handlers.
                if (this.sortDescriptors == null)
                {
                    this.sortDescriptors = new SortDescriptorCollection();
                    this.sortDescriptors.CollectionChanged += this.OnSortDescriptorsCollectionChanged;
                    this.sortDescriptors.ItemChanged += this.OnSortDescriptorsItemChanged;
                }
                return this.sortDescriptors;
            }
        }

        internal virtual SelectDescriptorCollection SelectDescriptors
        {
            get
            {
                // Created on first read; assigning null through the setter makes the next read
                // create a fresh empty collection.
                if (this.selectDescriptors == null)
                {
                    this.selectDescriptors = new SelectDescriptorCollection();
                    this.selectDescriptors.CollectionChanged += this.OnSelectDescriptorsCollectionChanged;
                    this.selectDescriptors.ItemChanged += this.OnSelectDescriptorsItemChanged;
                    this.selectDescriptors.PropertyChanged += this.OnSelectDescriptorsPropertyChanged;
                }
                return this.selectDescriptors;
            }
            set
            {
                // Unhook old collection.
                if (this.selectDescriptors != null)
                {
                    this.selectDescriptors.CollectionChanged -= this.OnSelectDescriptorsCollectionChanged;
                    this.selectDescriptors.ItemChanged -= this.OnSelectDescriptorsItemChanged;
                    this.selectDescriptors.PropertyChanged -= this.OnSelectDescriptorsPropertyChanged;
                }

                this.selectDescriptors = value;

                // Hook new collection.
                if (this.selectDescriptors != null)
                {
                    this.selectDescriptors.CollectionChanged += this.OnSelectDescriptorsCollectionChanged;
                    this.selectDescriptors.ItemChanged += this.OnSelectDescriptorsItemChanged;
                    this.selectDescriptors.PropertyChanged += this.OnSelectDescriptorsPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Gets the collection of descriptors used for filtering the data.
        /// </summary>
        public virtual CompositeFilterDescriptorCollection FilterDescriptors
        {
            get
            {
                // Also hooks PropertyChanged, because a change of the composite LogicalOperator
                // alters the filter without any item change.
                if (this.filterDescriptors == null)
                {
                    this.filterDescriptors = new CompositeFilterDescriptorCollection();
                    this.filterDescriptors.CollectionChanged += this.OnFilterDescriptorsCollectionChanged;
                    this.filterDescriptors.ItemChanged += this.OnFilterDescriptorsItemChanged;
                    this.filterDescriptors.PropertyChanged += this.OnFilterDescriptorsPropertyChanged;
                }
                return this.filterDescriptors;
            }
        }

        /// <summary>
        /// Gets the collection of descriptors used for grouping data.
        /// </summary>
        public virtual GroupDescriptorCollection GroupDescriptors
        {
            get
            {
                // Group descriptor changes also reset the paging count, because that count counts
                // groups when grouping is active.
                if (this.groupDescriptors == null)
                {
                    this.groupDescriptors = new GroupDescriptorCollection();
                    this.groupDescriptors.CollectionChanged += this.OnGroupDescriptorsCollectionChanged;
                    this.groupDescriptors.ItemChanged += this.OnGroupDescriptorsItemChanged;
                }
                return this.groupDescriptors;
            }
        }

        /// <summary>
        /// Gets or sets the Type of elements in the view collection.
        /// </summary>
        public Type ItemType
        {
            get { return this.itemType; }
            set
            {
                // Setting ItemType also sets ElementType, which invalidates item properties and
                // recompiles the filter and the group tree; a null ItemType leaves the element
                // type to be taken from the queryable.
                if (this.itemType != value)
                {
                    this.itemType = value;
                    this.ElementType = value;
                }
            }
        }

        private Type EffectiveElementType
        {
            get
            {
                // Precedence: the projected type of the select descriptors, then ItemType, then
                // the queryable's element type; for example with ItemType set and two select
                // descriptors the projected type wins.
                if (this.SelectDescriptors != null && this.SelectDescriptors.Count > 0)
                {
                    return this.SelectDescriptors.ProjectedType;
                }

                // When ItemType is null this reads the field directly, so
                // queryableSourceCollection must already be assigned;
                // InitializeQueryableSourceCollection assigns it before calling
                // InitializeElementType.
                return this.ItemType != null ? this.ItemType : this.queryableSourceCollection.ElementType;
            }
        }

        /// <summary>
        /// Refreshes and restores the view to standard paging.
        /// </summary>
        protected virtual void InvalidatePagingAndRefresh()
        {
            // Refreshes first, then returns to page 0 when paged; that page move refreshes a
            // second time only if the view was not already on page 0.
            this.RefreshOrDefer();
            this.InvalidatePaging();
        }

        internal virtual void OnSortDescriptorsItemChanged(object sender, ItemChangedEventArgs<ISortDescriptor> e)
        {
            // In asynchronous mode with sorting disabled, a sort descriptor change only resets
            // paging and leaves the view unrefreshed.
            if (this.IsAsynchronous && !this.CanSort)
            {
                this.InvalidatePaging();
                return;
            }

            this.InvalidatePagingAndRefresh();
        }

        internal virtual void OnSortDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same rule as OnSortDescriptorsItemChanged, applied to adding, removing or clearing
            // sort descriptors.
            if (this.IsAsynchronous && !this.CanSort)
            {
                this.InvalidatePaging();
                return;
            }

            this.InvalidatePagingAndRefresh();
        }

        internal virtual void OnGroupDescriptorsItemChanged(object sender, ItemChangedEventArgs<IGroupDescriptor> e)
        {
            // The paging count is reset before the refresh, so any page clamping during refresh
            // uses the new group count.
            this.InvalidatePagingDeterminativeItemCount();
            this.InvalidatePagingAndRefresh();
        }

        internal virtual void OnGroupDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Adding or removing a group descriptor changes what GetPagingDeterminativeItemCount
            // counts, so the cache is dropped first.
            this.InvalidatePagingDeterminativeItemCount();
            this.InvalidatePagingAndRefresh();
        }

        internal virtual void OnFilterDescriptorsItemChanged(object sender, ItemChangedEventArgs<IFilterDescriptor> e)
        {
            // Item changes and collection changes of the filter descriptors share the same
            // expression comparison.
            this.OnFilterDescriptorsChanged();
        }

        internal virtual void OnFilterDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnFilterDescriptorsChanged();
        }

        protected virtual void OnFilterDescriptorsChanged()
        {
            try
            {
                // Builds the whole filter expression for a parameter of ElementType and compares
                // its text with the cache, so an event that leaves the composed expression text
                // unchanged causes no refresh.
                var testFilter = this.FilterDescriptors.CreateFilterExpression(Expression.Parameter(this.ElementType, "item")).ToString();
                if (testFilter != this.lastFilteringExpressionCache)
                {
                    // The cache is updated only on success; if building throws, the catch below
                    // refreshes anyway and the cached text stays as before.
                    lastFilteringExpressionCache = testFilter;
                    this.InvalidatePagingDeterminativeItemCount();
                    this.InvalidatePagingAndRefresh();
                }
            }
            catch (Exception)
            {
                // Any failure while building the expression is treated as a real change: paging
                // count reset and refresh.
                this.InvalidatePagingDeterminativeItemCount();
                this.InvalidatePagingAndRefresh();
            }
        }

        internal virtual void OnFilterDescriptorsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only LogicalOperator changes are acted on; other property notifications of the
            // collection are ignored.
            if (e.PropertyName == "LogicalOperator")
            {
                this.OnFilterDescriptorsLogicalOperatorChanged();
            }
        }

        internal virtual void OnFilterDescriptorsLogicalOperatorChanged()
        {
            // A different logical operator yields a different expression text, so the same
            // comparison decides whether to refresh.
            this.OnFilterDescriptorsChanged();
        }

        private void OnSelectDescriptorsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a ProjectedType change affects the element type; ElementType is recomputed
            // before the refresh so filter and group functions are rebuilt for the projected type.
            if (e.PropertyName == "ProjectedType")
            {
                // Reset type.
                this.InitializeElementType();

                this.InvalidatePagingAndRefresh();
            }
        }

        private void OnSelectDescriptorsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Reset type.
            this.InitializeElementType();

            this.InvalidatePagingAndRefresh();
        }

        private void OnSelectDescriptorsItemChanged(object sender, ItemChangedEventArgs<ISelectDescriptor> e)
        {
            // An item change keeps the collection and therefore the element type, so only a
            // refresh is needed.
            this.InvalidatePagingAndRefresh();
        }

        /// <summary>
        /// Returns the IQueryable that represents the resulting collection.
        /// </summary>
        /// <returns>An IQueryable representing the resulting collection.</returns>
        protected virtual IQueryable CreateView()
        {
            // An empty source skips filtering, sorting, grouping and paging but still projects, so
            // the view's element type matches the projected type.
            if (this.TotalItemCount == 0)
            {
                return this.ApplySelectDescriptors(this.QueryableSourceCollection);
            }

            // Apply filtering.
            IQueryable queryableView = this.QueryableSourceCollection;
            // Filtering and sorting run on source items before projection, so their members refer
            // to the source type, while grouping runs on the projected items.
            queryableView = queryableView.Where(this.FilterDescriptors);

            // Apply sorting.
            queryableView = this.Sort(queryableView);

            // Apply projection.
            queryableView = this.ApplySelectDescriptors(queryableView);

            // Apply grouping
            queryableView = queryableView.GroupBy(this.GroupDescriptors);

            // Apply page by index and size
            queryableView = queryableView.Page(this.PageIndex, this.PageSize);

            return queryableView;
        }

        protected virtual IQueryable ApplySelectDescriptors(IQueryable queryable)
        {
            // Also used by GetProjectedArguments to project individual changed items, so an
            // override changes both the view and its notifications.
            return queryable.Select(this.SelectDescriptors);
        }

        protected IQueryable Sort(IQueryable queryable)
        {
            // With CanSort false the query is left unsorted, even when SortDescriptors contains
            // entries.
            return this.CanSort ? queryable.Sort(this.SortDescriptors) : queryable;
        }

        internal IQueryable QueryableView
        {
            get
            {
                if (this.queryableView == null)
                {
                    // Cached until InvalidateView clears it, so repeated reads during one refresh
                    // share one query.
                    this.queryableView = this.CreateView();
                }

                return this.queryableView;
            }
        }

        internal virtual Type ElementType
        {
            get
            {
                // Falls back to the queryable's element type when nothing has been set yet.
                if (this.elementType == null)
                {
                    this.elementType = this.QueryableSourceCollection.ElementType;
                }

                return this.elementType;
            }

            private set
            {
                // Only a real type change triggers OnElementTypeChanged and the work it does.
                if (this.elementType != value)
                {
                    this.elementType = value;

                    this.OnElementTypeChanged();
                }
            }
        }

        internal virtual void OnElementTypeChanged()
        {
            // Item properties depend on the element type, so they are dropped and ItemProperties
            // is announced as changed.
            this.InvalidateItemProperties();

            if (this.IsFiltered)
            {
                // The in-memory predicate is typed to the element type, so it is recompiled
                // whenever a filter is active.
                this.filterFunc = this.FilterDescriptors.GetFilterFunction(this.ElementType);
            }

            if (this.IsGrouped)
            {
                // Groups are keyed on members of the old type, so the tree is discarded and
                // rebuilt on the next read.
                this.RefreshGroups();
            }
        }

        protected internal virtual IList InternalList
        {
            get
            {
                // Reading this property can start materialization, and in asynchronous mode the
                // returned list may still be loading.
                this.EnsureInternalList();
                return this.internalList;
            }
        }

        private void EnsureInternalList()
        {
            if (this.internalList == null)
            {
                // CreateInternalList assigns the field; OnInternalListCreated then updates
                // ItemCount unless a background load is still running.
                this.CreateInternalList();
                this.OnInternalListCreated();
            }
        }

        internal Func<BackgroundWorker> BackgroundWorkerCreatorFunc
        {
            get
            {
                if (this.backgroundWorkerCreatorFunc == null)
                {
                    // By default a new BackgroundWorker is created for every asynchronous load;
                    // the setter allows another factory to be supplied.
                    this.backgroundWorkerCreatorFunc = () => { return new BackgroundWorker(); };
                }

                return this.backgroundWorkerCreatorFunc;
            }
            set
            {
                this.backgroundWorkerCreatorFunc = value;
            }
        }

        internal void SetInternalList(IList list)
        {
            // Replaces the list directly without rebuilding the view or raising events.
            this.internalList = list;
        }

        internal IList GetInternalList()
        {
            // Returns the field without triggering materialization, so it may be null.
            return this.internalList;
        }

        internal virtual void InitializeInternalList(IQueryable view)
        {
            // An existing list is only cleared, keeping its key selector and comparer; sort infos
            // are built only for a new list.
            if (this.internalList != null)
            {
                this.internalList.Clear();
                return;
            }

            List<SortInfo> sortInfos = new List<SortInfo>();

            // If grouped, sort by the group descriptors.
            if (this.IsGrouped)
            {
                foreach (IGroupDescriptor groupDescriptor in this.GroupDescriptors)
                {
                    if (groupDescriptor.SortDirection.HasValue)
                    {
                        sortInfos.Add(new SortInfo(
                            groupDescriptor.GetGroupSortKeyFunction(this.ElementType),
                            groupDescriptor.GetGroupSortKeyType(this.ElementType),
                            groupDescriptor.SortDirection.Value));
                    }
                }
            }
            // Otherwise, sort by the sort descriptors.
            else
            {
                // Ungrouped lists are ordered by the sort descriptors in collection order, for
                // example Name ascending then Age descending gives two SortInfo entries in that
                // order.
                foreach (ISortDescriptor sortDescriptor in this.SortDescriptors)
                {
                    sortInfos.Add(
                        new SortInfo(
                            sortDescriptor.GetSortKeyFunction(this.ElementType),
                            sortDescriptor.GetSortKeyType(this.ElementType),
                            sortDescriptor.SortDirection));
                }
            }

            Func<object, object> keySelectorFunc = null;
            // Grouped lists are keyed by group key, ungrouped lists by the item itself.
            if (this.IsGrouped)
            {
                keySelectorFunc = FuncExtensions.ToUntypedFunc<IGroup, object>(g => g.Key);
            }
            else
            {
                keySelectorFunc = FuncExtensions.ToUntypedFunc<object, object>(o => o);
            }

            if (this.IsFiltered)
            {
                // The predicate is rebuilt here so later single-item checks match the filters used
                // to build this list.
                this.filterFunc = this.FilterDescriptors.GetFilterFunction(this.ElementType);
            }
            else
            {
                this.filterFunc = null;
            }

            // With no sort infos the list receives a null comparison; otherwise comparisons go
            // through FunctionComparer over the collected sort infos.
            this.internalList = new KeyedCollection(keySelectorFunc, sortInfos.Count > 0 ? ((x, y) =>
            {
                var comparer = new FunctionComparer(sortInfos);
                return comparer.Compare(x, y);
            }) : null);
        }

        internal virtual void CreateInternalList()
        {
            // The view query is captured once and used both for initialization and for the later
            // population, even if it runs on a worker.
            var view = this.QueryableView;
            this.InitializeInternalList(view);

            // CanExecuteAsyncOperation is true only while processing a Reset, so asynchronous
            // views still populate on the calling thread for incremental changes.
            if (this.IsAsynchronous && this.CanExecuteAsyncOperation)
            {
                // A load already in progress is not restarted; the freshly initialized list is
                // left as it is until that load completes.
                if (!this.IsLoading)
                {
                    var backgroundWorker = this.BackgroundWorkerCreatorFunc();
                    backgroundWorker.DoWork += (s, e) =>
                    {
                        // The worker clears any items present before filling from the captured
                        // view.
                        if (this.internalList != null && this.internalList.Count > 0)
                        {
                            this.internalList.Clear();
                        }
                        this.PopulateInternalList(view);
                    };

                    backgroundWorker.RunWorkerCompleted += (s, e) =>
                    {
                        // The completion handler ends loading before updating counts and raising
                        // Reset, so listeners see IsLoading false and real counts.
                        this.IsLoading = false;

                        this.OnInternalListCreated();
                        this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                        // Currency that RefreshOverride could not restore while loading is
                        // restored here from its snapshot and then discarded.
                        if (this.PendingCurrencyRefresh != null)
                        {
                            this.InitializeCurrencyOnRefresh(this.PendingCurrencyRefresh);
                            this.PendingCurrencyRefresh = null;
                        }
                    };

                    // IsLoading is set before the worker starts, so the OnInternalListCreated call
                    // in EnsureInternalList skips the count update while the list is still empty.
                    this.IsLoading = true;
                    backgroundWorker.RunWorkerAsync();
                }
            }
            else
            {
                this.PopulateInternalList(view);
            }
        }        

        internal virtual void PopulateInternalList(IQueryable view)
        {
            KeyedCollection clone = null;
            try
            {
                // Fills a clone of the existing keyed list and then swaps it in, so the field
                // points at a fully filled list once assigned; a list of another type is left
                // unfilled.
                KeyedCollection existing = this.internalList as KeyedCollection;
                if (existing != null)
                {
                    clone = KeyedCollection.Clone(existing);
                    clone.AddRange(view);
                    // The swap happens only if the field is still non-null, so a list dropped by a
                    // concurrent refresh is not brought back.
                    if (this.internalList != null)
                    {
                        this.internalList = clone;
                    }
                }

                // Makes the first materialized item current when GetFirstItem could not read the
                // source at construction.
                if (this.NeedRefreshCurrentItem)
                {
                    if (this.internalList != null && this.internalList.Count > 0)
                    {
                        this.SetCurrent(this.internalList[0], 0);
                    }

                    this.NeedRefreshCurrentItem = false;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected internal void OnInternalListCreated()
        {
            // Skipped while loading; the background completion handler calls this method again
            // after loading finishes.
            if (!this.IsLoading)
            {
                this.UpdateItemCount();
            }
        }

        internal QueryableCollectionViewGroupRoot RootQCVGGroup
        {
            get
            {
                // Returns null when not grouped, which includes the time spent loading, so callers
                // must check IsGrouped first.
                if (this.IsGrouped)
                {
                    this.EnsureRootGroup();
                    return this.rootQCVGGroup;
                }
                return null;
            }
            private set
            {
                // Only null may be assigned; that clears the proxy and drops the tree so
                // EnsureRootGroup rebuilds it.
                if (value != null)
                {
                    throw new ArgumentException("You can only assign null.");
                }

                this.groupsProxy.Clear();
                this.rootQCVGGroup = null;
            }
        }

        private void EnsureRootGroup()
        {
            // Builds the tree from the InternalList entries that are AggregateFunctionsGroup
            // instances, passing the group callback, descriptors, filter predicate and element
            // type.
            if (this.rootQCVGGroup == null && this.InternalList != null)
            {
                this.rootQCVGGroup = new QueryableCollectionViewGroupRoot(
                    this.InternalList.OfType<AggregateFunctionsGroup>(),
                    this.OnGroupCollectionChanged,
                    this.GroupDescriptors,
                    this.SortDescriptors,
                    this.filterFunc, this.ElementType);

                // The proxy is retargeted so the existing Groups collection reflects the new
                // tree's items.
                this.groupsProxy.SourceCollection = this.rootQCVGGroup.Items;
            }
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> that contains the event data.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Copy-free null check: listeners removed between the check and the call are still
            // invoked once.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Null arguments are ignored, so AdjustCurrencyAndPrepareCollectionChangedArguments
            // can leave its second event empty.
            if (args == null)
            {
                return;
            }

            // While suspended nothing is raised and the Reset group refresh below is also skipped.
            if (this.notificationsSuspended)
            {
                return;
            }

            // The group tree is reset before listeners run, so handlers reading Groups during this
            // Reset see the rebuilt tree.
            if (this.IsGrouped && args.Action == NotifyCollectionChangedAction.Reset)
            {
                this.RefreshGroupsOnCollectionChanged(args);
            }

            if (this.CollectionChanged != null)
            {
                this.CollectionChanged(this, args);
            }
        }

        internal void SuspendNotifications()
        {
            // Not counted, so one ResumeNotifications call ends any number of suspend calls.
            this.notificationsSuspended = true;
        }

        internal void ResumeNotifications()
        {
            this.notificationsSuspended = false;
        }

        private void RefreshGroupsOnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Only the first item of NewItems or OldItems is applied to the tree; a Replace
            // becomes a Remove followed by an Add.
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    this.RootQCVGGroup.ProcessOnItemAction(args.NewItems != null ? args.NewItems.OfType<object>().FirstOrDefault() : null, ItemAction.Add);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    this.RootQCVGGroup.ProcessOnItemAction(args.OldItems != null ? args.OldItems.OfType<object>().FirstOrDefault() : null, ItemAction.Remove);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.RootQCVGGroup.ProcessOnItemAction(args.OldItems != null ? args.OldItems.OfType<object>().FirstOrDefault() : null, ItemAction.Remove);
                    this.RootQCVGGroup.ProcessOnItemAction(args.NewItems != null ? args.NewItems.OfType<object>().FirstOrDefault() : null, ItemAction.Add);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // A Reset drops the whole tree rather than adjusting it.
                    this.RefreshGroups();
                    break;
            }
        }

        /// <summary>
        /// Selects background loading for Reset refreshes and the asynchronous change path in
        /// ProcessCollectionChanged.
        /// </summary>
        internal bool IsAsynchronous { get; set; }

        /// <summary>
        /// Set by ProcessCollectionChanged for every change, true only for Reset, which limits
        /// background loading to full reloads.
        /// </summary>
        internal bool CanExecuteAsyncOperation { get; set; }

        /// <summary>
        /// Gets a value indicating whether the view is currently processing asynchronously.
        /// </summary>
        public virtual bool IsLoading
        {
            // True from the start of a background load until its completion handler; while true,
            // IsGrouped reports false and index lookups return -1.
            get { return this.isLoading; }

            protected internal set
            {
                if (this.isLoading != value)
                {
                    this.isLoading = value;
                    this.OnPropertyChanged("IsLoading");
                }
            }
        }

        internal void RefreshOrDefer()
        {
            // While deferred, the refresh is only recorded; EndDefer performs it when the
            // outermost scope closes.
            if (this.IsRefreshDeferred)
            {
                this.NeedsRefresh = true;
            }
            else
            {
                this.RefreshInternal();
            }
        }

        private void RefreshInternal()
        {
            // Full refresh with currency events, after which the pending flag is cleared.
            this.RefreshOverride();
            this.NeedsRefresh = false;
        }

        /// <summary>
        /// Refreshes the current sort, filtering and grouping settings, retaining current currency.
        /// </summary>
        internal void RefreshInternalLite()
        {
            // Rebuilds without raising Reset or currency events; callers raise their own
            // incremental notifications afterwards.
            this.RefreshOverrideCore();
            this.NeedsRefresh = false;
        }

        protected void RefreshOverrideCore()
        {
            // After Dispose nothing is rebuilt.
            if (this.isDisposed)
            {
                return;
            }

            // Dropping the list and the query makes the next InternalList read materialize from
            // freshly composed descriptors.
            this.internalList = null;
            this.InvalidateView();
            // Forcing IsLoading off lets the next CreateInternalList start a new background load
            // even if an earlier one had not finished.
            this.IsLoading = false;
            this.UpdateTotalItemCount();
            // The total is recounted before the page index is clamped, because PageCount depends
            // on the item count.
            this.UpdatePageIndex();
        }

        private void UpdatePageIndex()
        {
            // Moves only when paged and beyond the last page; for example PageSize 10, PageIndex 4
            // and 23 items give PageCount 3, so the view moves to page 2.
            if (this.PageSize > 0 && this.PageIndex > 0 && this.PageIndex >= this.PageCount)
            {
                this.MoveToPage(this.PageCount - 1);
            }
        }

        protected virtual void RefreshOverride()
        {
            // Currency is captured before the rebuild, so the property changes raised afterwards
            // compare against the state before this refresh.
            var pendingCurrencyRefresh = new CurrencyRefreshInfo(
                this.IsCurrentAfterLast,
                this.IsCurrentBeforeFirst,
                this.CurrentPosition,
                this.CurrentItem);

            // Raises a non-cancellable CurrentChanging with CurrentPosition set to -1 while the
            // list is rebuilt.
            this.OnCurrentChanging();

            this.RefreshOverrideCore();

            // The Reset is raised before currency is restored; if handling it started a background
            // load, IsLoading is true below.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            if (this.IsLoading)
            {
                // The snapshot waits for the background completion handler, which restores
                // currency once the items exist.
                this.PendingCurrencyRefresh = pendingCurrencyRefresh;
            }
            else
            {
                this.InitializeCurrencyOnRefresh(pendingCurrencyRefresh);
            }
        }

        protected void InitializeCurrencyOnRefresh(CurrencyRefreshInfo currencyRefreshInfo)
        {
            // A view that was before first, or is now empty, goes to (null, -1); one that was
            // after last stays after the new last item at InternalCount.
            if (this.IsCurrentBeforeFirst || this.IsEmpty)
            {
                this.SetCurrent(null, -1);
            }
            else if (this.IsCurrentAfterLast)
            {
                this.SetCurrent(null, this.InternalCount);
            }
            else
            {
                // Otherwise the previous current item is searched in the rebuilt view.
                this.TryRestorePreviousCurrency();
            }

            // CurrentChanged is raised every time; each property change below is raised only when
            // its value differs from the snapshot.
            this.OnCurrentChanged(EventArgs.Empty);

            if (currencyRefreshInfo.OldIsCurrentAfterLast != this.IsCurrentAfterLast)
            {
                this.OnPropertyChanged("IsCurrentAfterLast");
            }

            if (currencyRefreshInfo.OldIsCurrentBeforeFirst != this.IsCurrentBeforeFirst)
            {
                this.OnPropertyChanged("IsCurrentBeforeFirst");
            }

            if (currencyRefreshInfo.OldCurrentPosition != this.CurrentPosition)
            {
                this.OnPropertyChanged("CurrentPosition");
            }

            if (currencyRefreshInfo.OldCurrentItem != this.CurrentItem)
            {
                this.OnPropertyChanged("CurrentItem");
            }
        }

        private void TryRestorePreviousCurrency()
        {
            // An item that is still in the view keeps currency at its new index; one that was
            // filtered out or removed gives way to the first item.
            var index = this.InternalIndexOf(this.currentItem);
            if (index < 0)
            {
                this.TrySetFirstAsCurrent();
            }
            else
            {
                this.SetCurrent(this.currentItem, index);
            }
        }

        private void TrySetFirstAsCurrent()
        {
            var index = 0;
            // With the new-item placeholder at the beginning, index 0 is skipped and index 1 is
            // tried first.
            if (this.NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning)
            {
                index++;
            }

            object first = InternalGetItemAtSafe(index);
            // An out-of-range index yields null, which leaves currency before the first item.
            if (first != null)
            {
                this.SetCurrent(first, index);
            }
            else
            {
                this.SetCurrent(null, -1);
            }
        }

        public event EventHandler<NotifyGroupCollectionChangedEventArgs> GroupCollectionChanged;

        /// <summary>
        /// Passed to the root group as a callback, so group tree changes surface through this
        /// view's GroupCollectionChanged event.
        /// </summary>
        internal void OnGroupCollectionChanged(NotifyGroupCollectionChangedEventArgs args)
        {
            if (this.GroupCollectionChanged != null)
            {
                this.GroupCollectionChanged(this, args);
            }
        }

        protected void RefreshGroupsOnItemAction(object item, ItemAction action)
        {
            // Skipped while notifications are suspended; CommitNew replays such an add once
            // notifications are resumed.
            if (!this.notificationsSuspended)
            {
                this.RootQCVGGroup.ProcessOnItemAction(item, action);
            }
        }

        protected virtual void RefreshOnItemAction(object item, ItemAction action)
        {
            // Grouped views route every action to the group tree, before the checks that follow.
            if (this.IsGrouped)
            {
                this.RefreshGroupsOnItemAction(item, action);
                return;
            }

            // Add and Remove on a notifying source are left to the source's own CollectionChanged
            // event, which arrives through OnSourceCollectionChanged.
            if (this.CanSourceCollectionHandleItemAction(action))
            {
                return;
            }

            // Paged views re-query the page and raise the differences, because one item can shift
            // which items fall on the page.
            if (this.IsPaged && !this.IsGrouped)
            {
                ProcessPagedCollectionChanged();
                return;
            }

            this.RefreshOnItemActionWithoutPaging(item, action);
        }

        protected void RefreshOnItemActionWithoutPaging(object item, ItemAction action)
        {
            bool fitsFilter = true;
            // A null item or a missing predicate counts as passing the filter.
            if (this.filterFunc != null && item != null && !this.filterFunc(item))
            {
                fitsFilter = false;
            }
  
            // Remove item from the internal list first, to get correct indices
            // depending on the new sorting and grouping.
            if (fitsFilter && action == ItemAction.Edit)
            {
                var list = this.InternalList as KeyedCollection;
                // The keyed list reports whether the edit moved the item; if not, no list change
                // and no event are needed.
                if (list != null && !list.NeedAdjustmentDueToEdit(item))
                {
                    // No action is necessary
                    return;
                }
            }

            // Non-null only for Remove or Edit of an item currently in view, carrying its current
            // index.
            NotifyCollectionChangedEventArgs removedArgs = this.CreateRemovedItemCollectionChangedArgs(action, item);

            var notifyCollectionChanged = this.InternalList as INotifyCollectionChanged;
            // A list without its own notifications is changed here; a notifying list is left to
            // update itself.
            if ((removedArgs != null) && (notifyCollectionChanged == null))
            {
                this.InternalList.RemoveAt(removedArgs.OldStartingIndex);
            }

            NotifyCollectionChangedEventArgs addedArgs = null;
            // If the item passes the current filter, then add it and raise Add operation.
            if (fitsFilter && action != ItemAction.Remove)
            {
                if (notifyCollectionChanged == null)
                {
                    if (removedArgs != null)
                    {
                        // An edited item is reinserted at its old index; a new item is appended.
                        this.InternalList.Insert(removedArgs.OldStartingIndex, item);
                    }
                    else
                    {
                        this.InternalList.Add(item);
                    }
                }

                // The added index is read after reinsertion, so for an edit it reflects the item's
                // new position.
                addedArgs = this.CreateAddedItemCollectionChangedArgs(action, item);
            }

            // The source count is recounted before events are raised, so listeners see the updated
            // total.
            this.UpdateTotalItemCount();

            // Raise the CollectionChanged event.
            this.RaiseCollectionChangedOnItemAction(action, addedArgs, removedArgs);
        }

        internal void RaiseCollectionChangedOnItemAction(ItemAction action, NotifyCollectionChangedEventArgs addedArgs, NotifyCollectionChangedEventArgs removedArgs)
        {
            // An edit raises Remove followed by Add only when its index changed; an edit that kept
            // its index raises nothing.
            if (action == ItemAction.Edit && addedArgs != null && removedArgs != null)
            {
                if (addedArgs.NewStartingIndex != removedArgs.OldStartingIndex)
                {
                    this.ProcessSynchronousCollectionChangedWithAdjustedArgs(removedArgs);
                    this.ProcessSynchronousCollectionChangedWithAdjustedArgs(addedArgs);
                }
            }
            else if (removedArgs != null)
            {
                this.ProcessSynchronousCollectionChangedWithAdjustedArgs(removedArgs);
            }
            else if (addedArgs != null)
            {
                this.ProcessSynchronousCollectionChangedWithAdjustedArgs(addedArgs);
            }
        }

        internal NotifyCollectionChangedEventArgs CreateRemovedItemCollectionChangedArgs(ItemAction action, object item)
        {
            // Only Remove and Edit remove anything; an item not found in the view returns null,
            // meaning it was never visible.
            if (action == ItemAction.Remove || action == ItemAction.Edit)
            {
                // IndexOf throws while refresh is deferred and returns -1 while loading, which
                // also yields null.
                var removedIndex = this.IndexOf(item);
                if (removedIndex >= 0)
                {
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, removedIndex);
                }
            }

            return null;
        }

        internal NotifyCollectionChangedEventArgs CreateAddedItemCollectionChangedArgs(ItemAction action, object item)
        {
            // Reads the view index after the list change, so it is the position the item ends up
            // at.
            if (action == ItemAction.Add || action == ItemAction.Edit)
            {
                var addedIndex = this.IndexOf(item);
                if (addedIndex >= 0)
                {
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, addedIndex);
                }
            }
            return null;
        }

        internal bool CanSourceCollectionHandleItemAction(ItemAction action)
        {
            // True only for Add and Remove on a source that raises notifications; edits are
            // processed here in every case.
            return this.SourceCollectionSupportsNotifications && (action == ItemAction.Add || action == ItemAction.Remove);
        }

        internal virtual void ProcessCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // Set for every change, so a background load can start only from a Reset.
            this.CanExecuteAsyncOperation = args.Action == NotifyCollectionChangedAction.Reset;
            if (this.IsAsynchronous)
            {
                this.ProcessAsynchronousCollectionChanged(args);
            }
            else
            {
                this.ProcessSynchronousCollectionChanged(args);
            }
        }

        private void RefreshGroups()
        {
            // Goes through the RootQCVGGroup setter, which also clears the Groups proxy.
            this.RootQCVGGroup = null;
        }

        private void ProcessAsynchronousCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            int oldIndex = -1, newIndex = -1;
            // A Reset rebuilds quietly and then starts the load through GetEnumerator; the
            // completion handler raises the actual Reset.
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                this.RefreshInternalLite();
            }
            else
            {
                // Paged ungrouped views diff the page instead of adjusting one item.
                if (this.IsPaged && !this.IsGrouped)
                {
                    ProcessPagedCollectionChanged();
                    return;
                }

                // The old index must be read before the rebuild and the new index after it; the
                // rebuild populates synchronously because CanExecuteAsyncOperation is false here.
                oldIndex = this.AdjustOldIndices(args);

                this.RefreshInternalLite();

                newIndex = this.AdjustNewIndices(args);
            }

            if (this.CanExecuteAsyncOperation)
            {
                // Called only for its side effect of materializing InternalList, which starts the
                // background load.
                this.GetEnumerator();
            }
            else
            {
                this.ProcessSynchronousCollectionChangedWithAdjustedArgs(args, oldIndex, newIndex);
            }
        }

        internal virtual void ProcessSynchronousCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            // A Reset rebuilds everything, or waits until the deferral ends.
            if (args.Action == NotifyCollectionChangedAction.Reset)
            {
                this.RefreshOrDefer();

                return;
            }

            // Paging takes precedence over incremental updates for ungrouped views.
            if (this.IsPaged && !this.IsGrouped)
            {
                ProcessPagedCollectionChanged();
                return;
            }

            // While suspended, grouped views ignore source changes; CommitNew later replays the
            // add through ProcessRefreshOnItemAction.
            if (this.notificationsSuspended && this.IsGrouped)
            {
                return;
            }

            int oldIndex = -1, newIndex = -1;
            if (this.IsGrouped)
            {
                // The old index is read from the tree before the old item is removed from it.
                oldIndex = this.AdjustOldIndices(args);

                if (args.OldItems != null)
                {
                    this.RootQCVGGroup.ProcessOnItemAction(args.OldItems[0], ItemAction.Remove);
                }

                if (args.NewItems != null)
                {
                    // Added items enter the group tree only if they pass the current filter.
                    if (ItemPassesFilter(this.filterFunc, args.NewItems[0]))
                    {
                        this.RootQCVGGroup.ProcessOnItemAction(args.NewItems[0], ItemAction.Add);
                    }
                }

                newIndex = this.AdjustNewIndices(args);
            }
            else
            {
                // Without a materialized list there is nothing to patch, so the view is rebuilt
                // between reading the old and the new index.
                if (this.internalList == null)
                {
                    oldIndex = this.AdjustOldIndices(args);
                    this.RefreshInternalLite();
                    newIndex = this.AdjustNewIndices(args);
                    this.ProcessSynchronousCollectionChangedWithAdjustedArgs(args, oldIndex, newIndex);
                    return;
                }

                // Without sort, filter or paging the source index is used as is, because view
                // order then matches source order.
                oldIndex = this.AdjustOldIndices(args);
                if (oldIndex > -1)
                {
                    // Clear edit and new state
                    if (object.Equals(this.CurrentEditItem, GetChangedItem(args.OldItems)))
                    {
                        this.CancelEdit();
                    }
                    if (object.Equals(this.CurrentAddItem, GetChangedItem(args.OldItems)))
                    {
                        this.CancelNew();
                    }

                    this.InternalList.RemoveAt(oldIndex);
                }

                if (args.NewItems != null)
                {
                    if (ItemPassesFilter(this.filterFunc, args.NewItems[0]))
                    {
                        // The insertion index is clamped to the list length; for example
                        // NewStartingIndex 12 on a 10-item list inserts at 10.
                        var index = args.NewStartingIndex > this.InternalList.Count ? this.InternalList.Count : args.NewStartingIndex;
                        this.InternalList.Insert(index, args.NewItems[0]);
                    }
                }
                newIndex = this.AdjustNewIndices(args);
            }

            this.ProcessSynchronousCollectionChangedWithAdjustedArgs(args, oldIndex, newIndex);
        }

        internal static bool ItemPassesFilter(Func<object, bool> filterFunc, object newItem)
        {            
            if (filterFunc != null)
            {
                // A null predicate lets every item pass.
                return filterFunc(newItem);
            }

            return true;
        }

        internal void ProcessPagedCollectionChanged()
        {
            // Snapshots the current page before rebuilding, so old and new pages can be compared
            // item by item.
            List<object> existingItems;
            if (this.internalList == null)
            {
                existingItems = new List<object>();
            }
            else
            {
                existingItems = new List<object>(this.internalList.Cast<object>());
            }

            this.RefreshInternalLite();

            var newItems = this.InternalList.Cast<object>().ToList();
            // Both sets use IdentityEqualityComparer when testing membership.
            var newItemsSet = new HashSet<object>(newItems, new IdentityEqualityComparer<object>());
            HashSet<object> existingItemsSet = new HashSet<object>(existingItems, new IdentityEqualityComparer<object>());

            // Removals run first, each at the item's index in the shrinking snapshot; the i--
            // keeps the loop on the element that shifted into slot i, e.g. old [A,B,C] and new
            // [B,C,D] remove A at 0.
            for (int i = 0; i < existingItems.Count; i++)
            {
                var item = existingItems[i];
                if (!newItemsSet.Contains(item))
                {
                    var removeArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, i);
                    this.ProcessSynchronousCollectionChangedWithAdjustedArgs(removeArgs, i, -1);
                    existingItems.Remove(item);
                    i--;
                }            
            }

            // Additions then run at their new-page indices, so in the same example D is added at
            // 2; items that only moved within the page raise nothing.
            for (int i = 0; i < newItems.Count; i++)
            {
                var item = newItems[i];
                if (!existingItemsSet.Contains(item))
                {
                    var addArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, i);
                    this.ProcessSynchronousCollectionChangedWithAdjustedArgs(addArgs, -1, i);
                }
            }
            newItemsSet = null;
            existingItemsSet = null;
        }

        private void ProcessSynchronousCollectionChangedWithAdjustedArgs(NotifyCollectionChangedEventArgs args)
        {
            // Uses the event's own indices as the adjusted ones.
            this.ProcessSynchronousCollectionChangedWithAdjustedArgs(args, args.OldStartingIndex, args.NewStartingIndex);
        }

        internal void ProcessSynchronousCollectionChangedWithAdjustedArgs(NotifyCollectionChangedEventArgs originalArguments, int adjustedOldIndex, int adjustedNewIndex)
        {
            // Currency is snapshotted before adjustment so property changes can be raised for
            // exactly what moved.
            var eventArgs = new AdjustedCollectionChangedInfo(adjustedOldIndex, adjustedNewIndex, originalArguments);
            var oldIsCurrentAfterLast = this.IsCurrentAfterLast;
            var oldIsCurrentBeforeFirst = this.IsCurrentBeforeFirst;
            var oldCurrentPosition = this.CurrentPosition;
            var oldCurrentItem = this.CurrentItem;
            CollectionChangedArguments collectionChangedArguments = this.AdjustCurrencyAndPrepareCollectionChangedArguments(eventArgs);
            // Up to two events are raised; OnCollectionChanged ignores a missing second event.
            this.OnCollectionChanged(collectionChangedArguments.First);
            this.OnCollectionChanged(collectionChangedArguments.Second);

            // Currency leaves a removed or replaced current item only after listeners have seen
            // the collection events.
            if (this.currentItemWasRemoved)
            {
                this.MoveCurrencyOffDeletedElement(oldCurrentPosition);
            }

            // Adjust events for a change in currency.
            if (oldIsCurrentAfterLast != this.IsCurrentAfterLast)
            {
                this.OnPropertyChanged("IsCurrentAfterLast");
            }
            if (oldIsCurrentBeforeFirst != this.IsCurrentBeforeFirst)
            {
                this.OnPropertyChanged("IsCurrentBeforeFirst");
            }
            if (oldCurrentPosition != this.CurrentPosition)
            {
                this.OnPropertyChanged("CurrentPosition");
            }
            if (oldCurrentItem != this.CurrentItem)
            {
                this.OnPropertyChanged("CurrentItem");
            }
        }

        private CollectionChangedArguments AdjustCurrencyAndPrepareCollectionChangedArguments(AdjustedCollectionChangedInfo info)
        {
            // Null info yields null, which the caller would then dereference, so callers always
            // pass a built info.
            if (info == null)
            {
                return null;
            }

            CollectionChangedArguments result = new CollectionChangedArguments();

            // If both items that are added & removed are in view, we need to take into account a Move or Replace operation.
            if (info.ItemWasInView && info.ItemIsInView)
            {
                if (info.ItemPositionChanged)
                {
                    this.AdjustCurrencyForMove(info.AdjustedOldIndex, info.AdjustedNewIndex);
                    result.First = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, info.OriginalArguments.OldItems != null ? info.OriginalArguments.OldItems[0] : null, info.AdjustedOldIndex);
                    result.Second = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, info.OriginalArguments.NewItems != null ? info.OriginalArguments.NewItems[0] : null, info.AdjustedNewIndex);
                }
                else
                {
                    // A replace at the current position only flags the removal; the caller moves
                    // currency afterwards.
                    this.AdjustCurrencyReplace(info.AdjustedOldIndex);
                    result.First = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, info.OriginalArguments.NewItems != null ? info.OriginalArguments.NewItems[0] : null, info.OriginalArguments.OldItems != null ? info.OriginalArguments.OldItems[0] : null, info.AdjustedOldIndex);
                }
            }
            else if (info.ItemWasInView)
            {
                // If only the item that was removed is in view, remove it from the array and take into account a currency adjustment.
                result.First = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, info.OriginalArguments.OldItems != null ? info.OriginalArguments.OldItems[0] : null, info.AdjustedOldIndex);
                // Currency is adjusted after the event arguments are built; a removal at the
                // current position only sets the removal flag.
                this.AdjustCurrencyForRemove(info.AdjustedOldIndex);
            }
            else if (info.ItemIsInView)
            {
                // If only the item that was added is in view, add it to the array and take into account a currency adjustment.
                result.First = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, info.OriginalArguments.NewItems != null ? info.OriginalArguments.NewItems[0] : null, info.AdjustedNewIndex);
                // If neither item is in view, the result stays empty and nothing is raised.
                this.AdjustCurrencyForAdd(info.AdjustedNewIndex);
            }

            return result;
        }

        internal int AdjustOldIndices(NotifyCollectionChangedEventArgs args)
        {
            int adjustedIndex = args.OldStartingIndex;
            // A Replace without an old index falls back to the new index as the item's old
            // position.
            if (adjustedIndex == -1 && args.Action == NotifyCollectionChangedAction.Replace)
            {
                adjustedIndex = args.NewStartingIndex;
            }

            return this.AdjustCollectionChangedIndex(GetChangedItem(args.OldItems), adjustedIndex);
        }

        internal int AdjustNewIndices(NotifyCollectionChangedEventArgs args)
        {
            // Only the first new item is considered.
            return this.AdjustCollectionChangedIndex(GetChangedItem(args.NewItems), args.NewStartingIndex);
        }

        private int AdjustCollectionChangedIndex(object item, int index)
        {
            int adjustedIndex = index;
            // With sort, filter or paging active the source index says nothing about the view, so
            // the item is looked up instead; for example a source insert at 0 that sorts to
            // position 3 yields 3, and an item not in view yields -1.
            if (this.ShouldAdjustCollectionChangedArgs)
            {
                adjustedIndex = this.IndexOf(item);
            }

            return adjustedIndex;
        }

        internal virtual bool ShouldAdjustCollectionChangedArgs
        {
            // Grouping is not included; grouped views compute their indices from the group tree
            // instead.
            get { return this.IsSorted || this.IsFiltered || this.IsPaged; }
        }

        private static object GetChangedItem(IList items)
        {
            // Only the first changed item is used; null or empty lists give null.
            if (items != null && items.Count > 0)
            {
                return items[0];
            }

            return null;
        }

        [Conditional("DEBUG")]
        private static void CheckNotifyCollectionChangedEventArgs(NotifyCollectionChangedEventArgs oldArgs, NotifyCollectionChangedEventArgs newArgs)
        {
            var addedItems = oldArgs.NewItems;
            var removedItems = oldArgs.OldItems;
        }

        private void InvalidateView()
        {
            // Only the query is dropped; the materialized list stays until it is cleared
            // separately.
            this.queryableView = null;
        }

        private void InvalidateQueryableSourceCollection()
        {
            // A source that is itself a collection view keeps its queryable and only re-derives
            // the element type; other sources are re-wrapped.
            if (!(this.SourceCollection is ICollectionView))
            {
                this.InitializeQueryableSourceCollection();
            }
            else
            {
                this.InitializeElementType();
            }
        }

        private void InitializeQueryableSourceCollection()
        {
            // Built from the original source and ItemType, then ElementType is re-derived from the
            // effective type.
            this.queryableSourceCollection = QueryableFactory.CreateQueryable(this.sourceCollection, this.ItemType);
            this.InitializeElementType();
        }

        private void InitializeElementType()
        {
            // Going through the ElementType setter means a real type change triggers
            // OnElementTypeChanged.
            this.ElementType = this.EffectiveElementType;
        }

        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        void IWeakEventListener<NotifyCollectionChangedEventArgs>.ReceiveWeakEvent(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Entry point for the weak CollectionChanged subscription made in
            // HandleINotifyCollectionChanged.
            this.OnSourceCollectionChanged(sender, args);
        }

        void IWeakEventListener<CurrentChangingEventArgs>.ReceiveWeakEvent(object sender, CurrentChangingEventArgs args)
        {
            // Forwards a CurrentChanging event received through a weak subscription to this view's
            // own listeners.
            this.OnCurrentChanging(args);
        }

        private static bool AreArgumentsInvalid(NotifyCollectionChangedEventArgs args)
        {
            // Add or Remove notifications without a starting index cannot be applied incrementally
            // as they are.
            var isInvalidAdd = args.Action == NotifyCollectionChangedAction.Add && args.NewStartingIndex == -1;
            var isInvalidRemove = args.Action == NotifyCollectionChangedAction.Remove && args.OldStartingIndex == -1;
            return isInvalidAdd || isInvalidRemove;
        }

        internal virtual void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Ignored while deferred; DeferRefresh already set NeedsRefresh, so the refresh at the
            // end of the deferral covers the change.
            if (this.IsRefreshDeferred)
            {
                return;
            }

            var effectiveArgs = args;
            // The type check runs first and may rebuild the queryable; only if it reports no reset
            // is the index check evaluated.
            if (this.EnsureCorrectQueryableSourceCollection(args) || AreArgumentsInvalid(args))
            {
                effectiveArgs = this.AdjustNewIndicesForCollectionView(args, sender, effectiveArgs);
            }

            this.InvalidatePagingDeterminativeItemCount();

            // Projection happens before counting and processing, so downstream code sees items of
            // the projected type.
            effectiveArgs = this.GetProjectedArguments(effectiveArgs);

            // Add and Remove adjust the total by item count, a Reset recounts, other actions keep
            // it.
            this.UpdateTotalItemCount(effectiveArgs);

            this.ProcessCollectionChanged(effectiveArgs);

            // Validate the current edit/add item.
            if (!(sender is IEditableCollectionView) &&
                args.Action == NotifyCollectionChangedAction.Remove &&
                args.OldItems != null && args.OldItems.Count > 0)
            {
                if (args.OldItems.Contains(this.CurrentEditItem))
                {
                    this.CancelEdit();
                }

                if (args.OldItems.Contains(this.CurrentAddItem))
                {
                    this.CancelNew();
                }
            }

            // The source data could have been changed in a way that requires property/column changes
            // (think dynamic metadata).  If the elementType is IDynamicMetaObjectProvider, reset
            // the properties.
            if (this.ElementType != null && this.ElementType.IsDynamicMetaObjectProvider())
            {
                var oldProperties = this.itemProperties;
                var newProperties = this.GetItemProperties();

                if (!CollectionHelper.AreEqual(oldProperties, newProperties,
                    (o, n) =>
                    {
                        return Equals(o.Name, n.Name) && Equals(o.PropertyType, n.PropertyType);
                    }))
                {
                    this.itemProperties = newProperties;
                    this.OnPropertyChanged("ItemProperties");
                }
            }
        }

        private NotifyCollectionChangedEventArgs AdjustNewIndicesForCollectionView(NotifyCollectionChangedEventArgs args, object sender, NotifyCollectionChangedEventArgs effectiveArgs)
        {
            // Only Add and Remove can be re-indexed; any other action becomes a Reset.
            int correctIndex = -1;
            object changedItem = null;
            if (args.Action == NotifyCollectionChangedAction.Add)
            {
                changedItem = args.NewItems != null && args.NewItems.Count > 0 ? args.NewItems[0] : null;
                var sourceView = sender as ICollectionView;
                // An added item's index comes from the sending view; a sender that is not a
                // collection view yields -1 and therefore a Reset.
                correctIndex = sourceView != null ? sourceView.IndexOf(changedItem) : -1;
            }
            else if (args.Action == NotifyCollectionChangedAction.Remove)
            {
                changedItem = args.OldItems != null && args.OldItems.Count > 0 ? args.OldItems[0] : null;
                // A removed item's index comes from the materialized internal list.
                correctIndex = this.InternalList != null ? this.InternalList.IndexOf(changedItem) : -1;
            }

            if (correctIndex > -1)
            {
                var listArgs = args.Action == NotifyCollectionChangedAction.Add ? args.NewItems : args.OldItems;
                // For example an Add without an index whose item the sender reports at position 5
                // becomes an Add at 5.
                effectiveArgs = new NotifyCollectionChangedEventArgs(args.Action, listArgs, correctIndex);
            }
            else
            {
                effectiveArgs = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset);
            }

            return effectiveArgs;
        }

        internal NotifyCollectionChangedEventArgs GetProjectedArguments(NotifyCollectionChangedEventArgs originalArguments)
        {
            // Without select descriptors the arguments pass through unchanged.
            if (this.SelectDescriptors == null || this.SelectDescriptors.Count == 0)
            {
                return originalArguments;
            }

            IList oldItems = null;
            // Only project old items, when there is new items (Replace) or we are not removing (Remove) (i.e. the elements are filtered out)
            // If the user position and filter, the returned index relates the displayed items.
            if (originalArguments.OldItems != null)
            {
                // When the old index lies within the list, the already projected items at that
                // position are reused so listeners get the exact instances they hold.
                if (this.internalList != null && originalArguments.OldStartingIndex < this.internalList.Count)
                {
                    oldItems = new List<object>();
                    int adjustedIdx = originalArguments.OldStartingIndex;
                    for (int i = 0; i < originalArguments.OldItems.Count; i++)
                    {
                        oldItems.Add(this.InternalList[adjustedIdx]);
                        adjustedIdx++;
                    }
                }
                else
                {
                    // Otherwise the raw old items are projected again, which yields new projected
                    // instances.
                    var queryableOldItems = QueryableFactory.CreateQueryable(originalArguments.OldItems, this.ItemType);
                    oldItems = this.ApplySelectDescriptors(queryableOldItems).ToIList();
                }
            }

            IList newItems = null;
            if (originalArguments.NewItems != null)
            {
                // New items are projected through the same select descriptors as the view.
                var queryableNewItems = QueryableFactory.CreateQueryable(originalArguments.NewItems, this.ItemType);
                newItems = this.ApplySelectDescriptors(queryableNewItems).ToIList();
            }

            var projectedArgs = originalArguments;
            // Add, Move, Remove and Replace are rebuilt with projected items and original indices;
            // a Reset is returned as is.
            switch (originalArguments.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    projectedArgs = new NotifyCollectionChangedEventArgs(originalArguments.Action, newItems, originalArguments.NewStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Move:
                    projectedArgs = new NotifyCollectionChangedEventArgs(originalArguments.Action, oldItems, originalArguments.NewStartingIndex, originalArguments.OldStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Remove:
                    projectedArgs = new NotifyCollectionChangedEventArgs(originalArguments.Action, oldItems, originalArguments.OldStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Replace:
                    projectedArgs = new NotifyCollectionChangedEventArgs(originalArguments.Action, newItems, oldItems, originalArguments.NewStartingIndex);
                    break;
            }

            return projectedArgs;
        }

        private bool EnsureCorrectQueryableSourceCollection(NotifyCollectionChangedEventArgs args)
        {
            // The type before the check is kept so a change caused by the rebuild can be detected.
            var oldItemType = this.ElementType;

            // If new items exist, and are different than the signature set of the first item, we need to invalidate the collection (if it was created in the constructor
            if (this.HasNewItemsWithDifferentType(args) || args.Action == NotifyCollectionChangedAction.Reset)
            {
                this.InvalidateQueryableSourceCollection();
            }

            if (this.ElementType != oldItemType)
            {
                // If we didn't create the QueryableSourceCollection, then we always need to reset since we can't validate the types.
                // If the existing elements are different than the signature set, we need to reset the collection.
                if (this.internalList != null)
                {
                    // Only if we have materialized the elements previously, force a reset below.
                    return true;
                }
            }
            return false;
        }

        private bool HasNewItemsWithDifferentType(NotifyCollectionChangedEventArgs args)
        {
            // Compares ElementType with the common base type of all new items; no new items means
            // no difference.
            return args.NewItems != null && args.NewItems.Count > 0 && this.ElementType != EnumerableExtensions.GetCommonBaseType(args.NewItems);
        }

        internal void UpdateTotalItemCount(NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // For example 10 items and an Add of 2 give a total of 12.
                    this.TotalItemCount = this.TotalItemCount + args.NewItems.Count;
                    return;

                case NotifyCollectionChangedAction.Remove:
                    this.TotalItemCount = this.TotalItemCount - args.OldItems.Count;
                    return;

                case NotifyCollectionChangedAction.Reset:
                    break;
                default:
                    // Move and Replace leave the total unchanged.
                    return;
            }

            this.UpdateTotalItemCount();
        }

        internal virtual void UpdateTotalItemCount()
        {
            // A plain list is counted by its Count; collection views and non-list sources are
            // counted by running Count on the queryable.
            if (this.SourceList != null && !(this.SourceCollection is ICollectionView))
            {
                this.TotalItemCount = this.SourceList.Count;
                return;
            }
            this.TotalItemCount = this.QueryableSourceCollection.Count();
        }

        /// <summary>
        /// Gets a value indicating whether the resulting collection will be grouped.
        /// </summary>
        /// <value><c>true</c> if the resulting collection will be grouped; otherwise, <c>false</c>.</value>
        public virtual bool IsGrouped
        {
            get
            {
                // Reported as false while loading, so code reading the list during a background
                // load treats it as ungrouped.
                if (this.IsLoading)
                {
                    return false;
                }

                // Reading GroupDescriptors creates the collection on first use, so this never sees
                // null.
                return this.GroupDescriptors != null && this.GroupDescriptors.Count > 0;
            }
        }

        internal bool IsFiltered
        {
            get
            {
                // Filtering counts as active as soon as any descriptor exists, even if it matches
                // everything.
                return this.FilterDescriptors != null && this.FilterDescriptors.Count > 0;
            }
        }

        internal bool IsSorted
        {
            get
            {
                // Used by ShouldAdjustCollectionChangedArgs to decide whether source indices must
                // be remapped.
                return this.SortDescriptors != null && this.SortDescriptors.Count > 0;
            }
        }

        /// <summary>
        /// Values are distinct powers of two so several states can be held at once in the flags
        /// field.
        /// </summary>
        [Flags]
        private enum CollectionViewFlags
        {
            CachedIsEmpty = 64,
            IsCurrentAfterLast = 16,
            IsCurrentBeforeFirst = 8,
            IsDataInGroupOrder = 1,
            IsDataSorted = 2,
            IsMoveToPageDeferred = 256,
            IsPageChanging = 128,
            IsUpdatePageSizeDeferred = 512,
            NeedsRefresh = 32,
            ShouldProcessCollectionChanged = 4,
        }

        private bool CheckFlag(CollectionViewFlags f)
        {
            // True when any bit of the given value is set.
            return (flags & f) != 0;
        }

        private void SetFlag(CollectionViewFlags f, bool value)
        {
            if (value)
            {
                flags |= f;
            }
            else
            {
                // Clears only the given bits and keeps all others.
                flags = (CollectionViewFlags)((int)flags & ~(int)f);
            }
        }

        /// <summary>
        /// Set once on subscription; read by CanSourceCollectionHandleItemAction.
        /// </summary>
        private bool SourceCollectionSupportsNotifications { get; set; }

        public virtual int IndexOf(object item)
        {
            // Throws while refresh is deferred, unlike InternalIndexOf, which the refresh code
            // uses.
            this.VerifyRefreshNotDeferred();
            return this.InternalIndexOf(item);
        }

        private int InternalIndexOf(object item)
        {
            // No index is available while loading, so -1 is returned even for items that will
            // appear.
            if (this.IsLoading)
            {
                return -1;
            }

            if (this.IsGrouped)
            {
                // When grouped, the index is the position reported by the root group.
                return this.RootQCVGGroup.IndexOf(item);
            }

            return this.InternalList.IndexOf(item);
        }

        internal int GroupIndexOf(object item)
        {
            // Same as InternalIndexOf but asks the tree for its GroupIndexOf, and performs no
            // deferral check.
            if (this.IsLoading)
            {
                return -1;
            }

            if (this.IsGrouped)
            {
                return this.RootQCVGGroup.GroupIndexOf(item);
            }

            return this.InternalList.IndexOf(item);
        }

        public virtual object GetItemAt(int index)
        {
            // Bounds come from Count, which throws while refresh is deferred.
            if ((index < 0) || (index >= this.Count))
            {
                throw new ArgumentOutOfRangeException("index");
            }

            return this.InternalGetItemAt(index);
        }

        private object InternalGetItemAt(int index)
        {
            if (this.IsGrouped)
            {
                return this.RootQCVGGroup.GetItemAt(index);
            }

            // Ungrouped lookups return null for an empty list or an index outside the materialized
            // list rather than throwing.
            if (this.InternalList.Count == 0)
            {
                return null;
            }

            if ((index < 0) || (index >= this.InternalList.Count))
            {
                return null;
            }

            return this.InternalList[index];
        }

        private object InternalGetItemAtSafe(int index)
        {
            // Bounds come from InternalCount, so refresh code can read items while deferred
            // without exceptions.
            return (0 <= index && index < this.InternalCount) ? this.InternalGetItemAt(index) : null;
        }

        protected virtual bool ShouldInitializeGroupProxy
        {
            // Subclasses return false to skip creating the Groups proxy.
            get { return true; }
        }

        internal object GetSyncRoot()
        {
            // Uses the source's SyncRoot when it is an ICollection, otherwise the source object
            // itself as the lock object.
            var collection = this.SourceCollection as ICollection;
            if (collection != null)
            {
                return collection.SyncRoot;
            }
            return this.SourceCollection;
        }

        public void Dispose()
        {
            // Finalization is suppressed after disposing.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        internal bool IsDisposed
        {
            get { return this.isDisposed; }
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second Dispose call returns at once.
            if (this.isDisposed)
            {
                return;
            }

            if (disposing)
            {
                // Disposing QCV is not mandatory. QCV will be disposed only if the caller wants that QCV.Dispose() be called on query provider -dispose
                if (this.QueryableSourceCollection as IDisposable != null)
                {
                    (this.QueryableSourceCollection as IDisposable).Dispose();
                }

                this.queryableSourceCollection = null;

                // unsubscribe the nested weak event token
                if (this.collectionChangedToken != null)
                {
                    // Ends the weak subscription so source changes stop reaching this view.
                    this.collectionChangedToken.Unsubscribe();
                    this.collectionChangedToken = null;
                }

                // Only descriptor collections that were actually created are unhooked.
                if (this.groupDescriptors != null)
                {
                    this.groupDescriptors.CollectionChanged -= this.OnGroupDescriptorsCollectionChanged;
                    this.groupDescriptors.ItemChanged -= this.OnGroupDescriptorsItemChanged;
                }

                if (this.sortDescriptors != null)
                {
                    this.sortDescriptors.CollectionChanged -= this.OnSortDescriptorsCollectionChanged;
                    this.sortDescriptors.ItemChanged -= this.OnSortDescriptorsItemChanged;
                }

                if (this.filterDescriptors != null)
                {
                    this.filterDescriptors.CollectionChanged -= this.OnFilterDescriptorsCollectionChanged;
                    this.filterDescriptors.ItemChanged -= this.OnFilterDescriptorsItemChanged;
                    this.filterDescriptors.PropertyChanged -= this.OnFilterDescriptorsPropertyChanged;
                }
            }

            this.isDisposed = true;
        }

        /// <summary>
        /// Occurs when the collection changes.
        /// </summary>
        public event NotifyCollectionChangedEventHandler CollectionChanged;

        /// <summary>
        /// This event is raised after the <see cref="CurrentPosition"/> changes.
        /// </summary>
        public event EventHandler CurrentChanged;

        /// <summary>
        /// This event is raised before the the <see cref="CurrentPosition"/> changes.
        /// </summary>
        public event CurrentChangingEventHandler CurrentChanging;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the item ordinal/position of the current item in the resulting collection.
        /// </summary>
        /// <value>The item ordinal/position of the current item in the resulting collection.</value>
        public virtual int CurrentPosition { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the item currently pointed to is after the end of the resulting collection.
        /// </summary>
        /// <value>
        /// <c>true</c> if the end of the resulting collection has been passed; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsCurrentAfterLast { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the item currently pointed to is before the start of the resulting collection.
        /// </summary>
        /// <value>
        /// <c>true</c> if the start of the resulting collection has been passed; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsCurrentBeforeFirst { get; private set; }

        /// <summary>
        /// Gets the item that is pointed to by the <see cref="CurrentPosition"/>.
        /// </summary>
        /// <value>The item pointed to by <see cref="CurrentPosition"/>.</value>
        public virtual object CurrentItem
        {
            get
            {
                // Throws while refresh is deferred; internal code reads the currentItem field
                // directly to avoid that.
                this.VerifyRefreshNotDeferred();
                return this.currentItem;
            }
        }

        /// <summary>
        /// Tries to set CurrentPosition to the position of the argument item.
        /// </summary>
        /// <param name="item">The item to set to current.</param>
        /// <returns>true if the move succeeded; otherwise, false.</returns>
        public bool MoveCurrentTo(object item)
        {
            // An item not in view yields -1, which moves currency before the first item and
            // returns false.
            int moveToPosition = this.IndexOf(item);
            return this.MoveCurrentToPosition(moveToPosition);
        }

        /// <summary>
        /// Positions the currency at the first item in the resulting collection.
        /// </summary>
        public bool MoveCurrentToFirst()
        {
            return this.MoveCurrentToPosition(0);
        }

        /// <summary>
        /// Positions the currency at the last element in the resulting collection.
        /// </summary>
        public bool MoveCurrentToLast()
        {
            // On an empty view this asks for position -1, i.e. before the first item.
            return this.MoveCurrentToPosition(this.Count - 1);
        }

        /// <summary>
        /// Moves the currency to the next element in the resulting collection. 
        /// </summary>
        public bool MoveCurrentToNext()
        {
            // Position Count is allowed, moving after the last item and returning false.
            int newPosition = this.CurrentPosition + 1;
            return newPosition <= this.Count && this.MoveCurrentToPosition(newPosition);
        }

        /// <summary>
        /// Moves the currency to the specified position in the resulting collection.
        /// </summary>
        /// <param name="position">The index to move the currency to.</param>
        /// <returns>true if the resulting item is an element of the resulting collection; otherwise false.</returns>
        public bool MoveCurrentToPosition(int position)
        {
            // Valid positions run from -1 to Count inclusive; anything else throws.
            this.VerifyRefreshNotDeferred();
            if (position < -1 || position > this.Count)
            {
                throw new ArgumentOutOfRangeException("position");
            }

            // Moving to the current position raises no events; a cancelled CurrentChanging leaves
            // currency as it was.
            if (this.CurrentPosition != position)
            {
                var args = new CurrentChangingEventArgs();
                this.OnCurrentChanging(args);
                if (!args.Cancel)
                {
                    this.MoveCurrentToPositionCore(position);
                }
            }
            // The result tells whether the position lies on an item, even when the move was
            // cancelled; for example Count 5 and position 5 return false.
            return (0 <= position && position < this.Count);
        }

        private void MoveCurrentToPositionCore(int position)
        {
            bool oldIsCurrentAfterLast = this.IsCurrentAfterLast;
            bool oldIsCurrentBeforeFirst = this.IsCurrentBeforeFirst;
            // Positions -1 and Count give a null item, and SetCurrent turns that into before-first
            // or after-last.
            object newCurrentItem = this.InternalGetItemAtSafe(position);

            this.SetCurrent(newCurrentItem, position);
            this.OnCurrentChanged(EventArgs.Empty);

            if (oldIsCurrentAfterLast != this.IsCurrentAfterLast)
            {
                this.OnPropertyChanged("IsCurrentAfterLast");
            }
            if (oldIsCurrentBeforeFirst != this.IsCurrentBeforeFirst)
            {
                this.OnPropertyChanged("IsCurrentBeforeFirst");
            }
            // CurrentPosition and CurrentItem are announced on every move; the two boundary flags
            // only when they change.
            this.OnPropertyChanged("CurrentPosition");
            this.OnPropertyChanged("CurrentItem");
        }

        /// <summary>
        /// Moves the currency to the previous element in the resulting collection.
        /// </summary>
        public bool MoveCurrentToPrevious()
        {
            // Position -1 is allowed and ends before the first item with a false result.
            int newPosition = this.CurrentPosition - 1;
            return newPosition >= -1 && this.MoveCurrentToPosition(newPosition);
        }

        /// <summary>
        /// Raises the <see cref="CurrentChanged" /> event.
        /// </summary>
        /// <param name="args">The args.</param>
        protected virtual void OnCurrentChanged(EventArgs args)
        {
            if (this.CurrentChanged != null)
            {
                this.CurrentChanged(this, args);
            }
        }

        /// <summary>
        /// Raises the <see cref="CurrentChanging" /> event.
        /// </summary>
        /// <param name="args">The <see cref="CurrentChangingEventArgs"/> instance containing the event data.</param>
        protected virtual void OnCurrentChanging(CurrentChangingEventArgs args)
        {
            if (this.CurrentChanging != null)
            {
                this.CurrentChanging(this, args);
            }
        }

        protected internal void OnCurrentChanging()
        {
            // Sets position -1 and raises a non-cancellable CurrentChanging; callers then call
            // SetCurrent with the real position.
            this.CurrentPosition = -1;
            this.OnCurrentChanging(new CurrentChangingEventArgs(false));
        }

        protected void SetCurrentPosition(int newPosition)
        {
            // GetItemAt throws for an index outside 0 to Count - 1.
            this.SetCurrent(this.GetItemAt(newPosition), newPosition);
        }

        protected internal void SetCurrent(object newItem, int newPosition)
        {
            // A non-null item clears both boundary flags whatever the position.
            if (newItem != null)
            {
                this.IsCurrentBeforeFirst = false;
                this.IsCurrentAfterLast = false;
            }
            else if (this.Count == 0)
            {
                this.IsCurrentBeforeFirst = true;
                this.IsCurrentAfterLast = true;
                newPosition = -1;  // normalize
            }
            else
            {
                // A null item in a non-empty view sets the flags from the position; for example
                // Count 5 and position 5 gives after-last only.
                this.IsCurrentBeforeFirst = (newPosition < 0);
                this.IsCurrentAfterLast = (newPosition >= this.Count);
            }

            this.CurrentPosition = newPosition;
            this.currentItem = newItem;
        }

        private bool OkToChangeCurrent()
        {
            var args = new CurrentChangingEventArgs();
            this.OnCurrentChanging(args);
            // Returns false when a listener cancelled CurrentChanging.
            return !args.Cancel;
        }

        private void MoveCurrencyOffDeletedElement(int oldCurrentPosition)
        {
            // Currency moves to the same position clamped to the new last item; for example
            // current 4 removed with 4 items left gives position 3, and an emptied view gives -1.
            int maximumPosition = this.InternalCount - 1;
            int newCurrentPosition = oldCurrentPosition < maximumPosition ? oldCurrentPosition : maximumPosition;
            // The flag is cleared before events are raised, so a nested change cannot move
            // currency off twice.
            this.currentItemWasRemoved = false;

            this.OnCurrentChanging();
            if (newCurrentPosition < 0)
            {
                this.SetCurrent(null, newCurrentPosition);
            }
            else
            {
                this.SetCurrent(this.InternalGetItemAt(newCurrentPosition), newCurrentPosition);
            }
            this.OnCurrentChanged(EventArgs.Empty);
        }

        internal void AdjustCurrencyForAdd(int index)
        {
            // An add after the current position leaves currency untouched.
            if (this.CurrentPosition < index)
            {
                // Added item is after currency.  Inside array bounds - no change to currency.
                return;
            }

            // An add at or before the current position shifts currency down one so it stays on the
            // same item; for example current 2 and an add at 1 give position 3.
            var newCurrentPosition = this.CurrentPosition + 1;
            if (newCurrentPosition < this.InternalCount)
            {
                // Inside array bounds - move currency to added element.
                this.SetCurrent(this.GetItemAt(newCurrentPosition), newCurrentPosition);
            }
            else
            {
                // Outside array bounds - move position past end
                this.SetCurrent(null, this.InternalCount);
            }
        }

        internal void AdjustCurrencyForRemove(int index)
        {
            // A removal before the current position shifts the position up by one, keeping the
            // item.
            if (this.CurrentPosition > index)
            {
                // Removed item located before currency.
                var newCurrentPosition = this.CurrentPosition - 1;
                this.SetCurrent(this.CurrentItem, newCurrentPosition);
            }
            else if (this.CurrentPosition == index)
            {
                // Removing the current item only sets the flag; MoveCurrencyOffDeletedElement runs
                // after the events.
                this.currentItemWasRemoved = true;
            }
        }

        internal void AdjustCurrencyReplace(int index)
        {
            // A replace at the current position is treated like removing the current item.
            if (this.CurrentPosition == index)
            {
                this.currentItemWasRemoved = true;
            }
        }

        internal void AdjustCurrencyForMove(int oldIndex, int newIndex)
        {
            // If the item being moved is current, update the current to its new index.
            if (this.CurrentPosition == oldIndex)
            {
                this.SetCurrent(this.GetItemAt(newIndex), newIndex);
            }
            // If the item is being moved under the current, shift the current item back one position.
            else if (this.CurrentPosition > oldIndex && this.CurrentPosition <= newIndex)
            {
                this.SetCurrent(this.CurrentItem, this.CurrentPosition - 1);
            }
            // If the item is being moved over the current, shift the current item up one position.
            else if (this.CurrentPosition < oldIndex && this.CurrentPosition >= newIndex)
            {
                this.SetCurrent(this.CurrentItem, this.CurrentPosition + 1);
            }
        }

        internal bool GetCurrentItemWasRemoved()
        {
            // Lets other code check whether the last change hit the current item before currency
            // was moved.
            return this.currentItemWasRemoved;
        }

        /// <summary>
        /// Immutable snapshot of currency taken before a refresh, compared after restoration to
        /// decide which property changes to raise.
        /// </summary>
        protected sealed class CurrencyRefreshInfo
        {
            private readonly bool oldIsCurrentAfterLast;
            private readonly bool oldIsCurrentBeforeFirst;
            private readonly int oldCurrentPosition;
            private readonly object oldCurrentItem;

            public bool OldIsCurrentAfterLast { get { return this.oldIsCurrentAfterLast; } }
            public bool OldIsCurrentBeforeFirst { get { return this.oldIsCurrentBeforeFirst; } }
            public int OldCurrentPosition { get { return this.oldCurrentPosition; } }
            public object OldCurrentItem { get { return this.oldCurrentItem; } }

            public CurrencyRefreshInfo(bool oldIsCurrentAfterLast, bool oldIsCurrentBeforeFirst, int oldCurrentPosition, object oldCurrentItem)
            {
                this.oldIsCurrentAfterLast = oldIsCurrentAfterLast;
                this.oldIsCurrentBeforeFirst = oldIsCurrentBeforeFirst;
                this.oldCurrentPosition = oldCurrentPosition;
                this.oldCurrentItem = oldCurrentItem;
            }
        }

        /// <summary>
        /// Set only while a background load holds currency restoration; cleared once the completion
        /// handler restores it.
        /// </summary>
        protected CurrencyRefreshInfo PendingCurrencyRefresh { get; set; }

        /// <summary>
        /// Scope object returned by DeferRefresh; disposing it ends the deferral once, since the
        /// view reference is dropped after the first call.
        /// </summary>
        private class DeferHelper : IDisposable
        {
            private QueryableCollectionView collectionView;

            public DeferHelper(QueryableCollectionView collectionView)
            {
                this.collectionView = collectionView;
            }

            public void Dispose()
            {
                if (this.collectionView != null)
                {
                    this.collectionView.EndDefer();
                    this.collectionView = null;
                }
            }
        }

        public IDisposable DeferRefresh()
        {
            // Each call nests one level; NeedsRefresh is set so the outermost EndDefer always
            // refreshes.
            this.deferLevel++;
            this.NeedsRefresh = true;
            return new DeferHelper(this);
        }

        private void EndDefer()
        {
            // Deferred work runs only when the last open scope closes.
            this.deferLevel--;
            if (this.deferLevel == 0)
            {
                // PageSize is applied while IsMoveToPageDeferred is still set, so the setter does
                // not jump to page 0 and the cached page index wins.
                if (this.CheckFlag(CollectionViewFlags.IsUpdatePageSizeDeferred))
                {
                    this.SetFlag(CollectionViewFlags.IsUpdatePageSizeDeferred, false);
                    this.PageSize = this.cachedPageSize;
                }

                if (this.CheckFlag(CollectionViewFlags.IsMoveToPageDeferred))
                {
                    this.SetFlag(CollectionViewFlags.IsMoveToPageDeferred, false);
                    // Moves to the cached page, then resets the cache to -1.
                    this.MoveToPage(this.cachedPageIndex);
                    this.cachedPageIndex = -1;
                }

                // The refresh runs last so it uses the final page size and index.
                if (this.NeedsRefresh)
                {
                    this.Refresh();
                }
            }
        }

        internal bool IsRefreshDeferred
        {
            // True while any DeferRefresh scope is open.
            get { return this.deferLevel > 0; }
        }

        private void VerifyRefreshNotDeferred()
        {
            // Reads of contents, counts and currency throw while deferred, because the view may
            // not match its descriptors.
            if (this.IsRefreshDeferred)
            {
                throw new InvalidOperationException("Cannot change or check the contents or Current position of the QueryableCollectionView while Refresh is being deferred.");
            }
        }

        /// <summary>
        /// Gets a value that indicates whether a new item can be added.
        ///
        /// Operation cannot be performed if:
        /// 1. The sourceCollection is an array.
        /// 2. The sourceCollection is a fixed-size List.
        /// 3. The sourceCollection does not have an 'Add' method.
        /// 4. There is no default constructor available for the ItemType.
        ///
        /// </summary>
        public virtual bool CanAddNew
        {
            get
            {
                // A source list needs to be growable and the element type to have a parameterless
                // constructor; other sources need a reflected Add method instead.
                if (this.SourceList != null)
                {
                    return !this.IsSourceCollectionFixedSize && this.CanConstructItem;
                }

                return this.IsAddMethodAvailable && this.CanConstructItem;
            }
        }

        public virtual bool CanAddNewItem
        {
            // Adding a supplied item needs no constructor, but is refused while an item is being
            // edited.
            get
            {
                if (this.SourceList != null)
                {
                    return !this.IsSourceCollectionFixedSize && !this.IsEditingItem;
                }

                return this.IsAddMethodAvailable && !this.IsEditingItem;
            }
        }

        private IList SourceList
        {
            get
            {
                // For a source that is a collection view, the list behind it as returned by
                // GetSourceList is used.
                if (this.SourceCollection is ICollectionView)
                {
                    return (this.SourceCollection as ICollectionView).GetSourceList();
                }

                return this.SourceCollection as IList;
            }
        }

        internal bool CanConstructItem
        {
            get
            {
                // Looks up the constructor once and reports whether a parameterless public one
                // exists.
                this.EnsureItemConstructor();
                return this.itemConstructorInfo != null;
            }
        }

        internal bool IsSourceCollectionFixedSize
        {
            get
            {
                var list = this.SourceList;
                // A source without a list counts as fixed size, so list-based add and remove are
                // unavailable; arrays report IsFixedSize as true.
                return list == null || list.IsFixedSize;
            }
        }

        internal bool IsAddMethodAvailable
        {
            get
            {
                // Looks for a reflected Add method on the source's runtime type.
                return GetAddMethod(this.SourceCollection) != null;
            }
        }

        internal static MethodInfo GetAddMethod(IEnumerable source)
        {
            if (source != null)
            {
                // Takes the first public method named Add with exactly one parameter, whatever
                // that parameter's type.
                var addMethod = source.GetType().GetMethods().FirstOrDefault(m => m.Name.Equals("Add") && m.GetParameters().Count() == 1);
                if (addMethod != null)
                {
                    return addMethod;
                }
            }

            return null;
        }

        internal bool IsRemoveMethodAvailable
        {
            get
            {
                // Looks for a reflected Remove method on the source's runtime type.
                return GetRemoveMethod(this.SourceCollection) != null;
            }
        }

        internal static MethodInfo GetRemoveMethod(IEnumerable source)
        {
            if (source != null)
            {
                // Takes the first public method named Remove with exactly one parameter.
                var removeMethod = source.GetType().GetMethods().FirstOrDefault(m => m.Name.Equals("Remove") && m.GetParameters().Count() == 1);
                if (removeMethod != null)
                {
                    return removeMethod;
                }
            }

            return null;
        }

        public virtual object CurrentAddItem
        {
            get { return this.currentAddItem; }
            private set
            {
                // A change is mirrored to the view of a DataItemCollection source, and both
                // CurrentAddItem and IsAddingNew are announced.
                if (this.currentAddItem != value)
                {
                    this.currentAddItem = value;
                    if (this.SourceCollection is DataItemCollection)
                    {
                        (this.SourceCollection as DataItemCollection).CollectionView.CurrentAddItem = value;
                    }

                    this.OnPropertyChanged("CurrentAddItem");
                    this.OnPropertyChanged("IsAddingNew");
                }
            }
        }

        public virtual bool CanRemove
        {
            get
            {
                // A growable source list allows removal; other sources need a reflected Remove
                // method.
                if (this.SourceList != null)
                {
                    return !this.IsSourceCollectionFixedSize;
                }

                return this.IsRemoveMethodAvailable;
            }
        }

        public virtual bool CanCancelEdit
        {
            get
            {
                // Cancelling is possible only for items that implement IEditableObject and can
                // restore their values.
                return this.CurrentEditItem is IEditableObject;
            }
        }

        public virtual object CurrentEditItem
        {
            get { return this.currentEditItem; }
            private set
            {
                // A change is mirrored to the view of a DataItemCollection source, and both
                // CurrentEditItem and IsEditingItem are announced.
                if (this.currentEditItem != value)
                {
                    this.currentEditItem = value;
                    if (this.SourceCollection is DataItemCollection)
                    {
                        (this.SourceCollection as DataItemCollection).CollectionView.CurrentEditItem = value;
                    }

                    this.OnPropertyChanged("CurrentEditItem");
                    this.OnPropertyChanged("IsEditingItem");
                }
            }
        }

        public virtual bool IsAddingNew
        {
            get
            {
                // Derived from CurrentAddItem, so setting that property already announces this
                // one.
                return this.CurrentAddItem != null;
            }
        }

        public virtual bool IsEditingItem
        {
            get
            {
                // Derived from CurrentEditItem, so setting that property already announces this
                // one.
                return this.CurrentEditItem != null;
            }
        }

        public virtual NewItemPlaceholderPosition NewItemPlaceholderPosition
        {
            get
            {
                return this.newItemPlaceholderPosition;
            }
            set
            {
                // Stored without PropertyChanged; read by TrySetFirstAsCurrent and
                // ChangeCurrencyOnCancelNew.
                if (this.newItemPlaceholderPosition != value)
                {
                    this.newItemPlaceholderPosition = value;
                }
            }
        }

        public virtual object AddNew()
        {
            // Also runs the constructor lookup, which ConstructNewItem relies on.
            if (!this.CanConstructItem)
            {
                throw new InvalidOperationException("Collection element did not have default constructor.");
            }

            var newItem = this.ConstructNewItem();
            this.AddNew(newItem);
            return newItem;
        }

        public virtual object AddNewItem(object newItem)
        {
            // Returns null instead of throwing when adding is not allowed.
            if (this.CanAddNewItem)
            {
                this.AddNew(newItem);
                return newItem;
            }

            return null;
        }

        public void AddNew(object newItem)
        {
            // Throws while deferred and for fixed-size source lists; a source with neither list
            // nor Add method adds nothing.
            this.VerifyRefreshNotDeferred();
            if (this.SourceList != null && this.IsSourceCollectionFixedSize)
            {
                throw new InvalidOperationException("Cannot add item on fixed size collection.");
            }

            this.AddNewInternal(newItem);
        }

        public virtual void CommitNew()
        {
            this.VerifyRefreshNotDeferred();
            // Ends the item's own edit before the view re-evaluates where the item belongs.
            if (this.CurrentAddItem != null)
            {
                EndEditItem(this.CurrentAddItem);
                var newItem = this.CurrentAddItem;
                this.CurrentAddItem = null;
                // A grouped add made while suspended never reached the group tree, so it is
                // replayed as an Add; otherwise it is an Edit that re-sorts and re-filters the
                // item.
                if (this.IsGrouped && this.notificationsSuspended)
                {
                    this.ProcessRefreshOnItemAction(newItem, ItemAction.Add);
                }
                else
                {
                    this.ProcessRefreshOnItemAction(newItem, ItemAction.Edit);
                }
            }
        }

        private void ProcessRefreshOnItemAction(object addedItem, ItemAction action)
        {
            // Notifications are turned on only for this one refresh and then restored to the
            // previous state.
            var notificationsSuspended = this.notificationsSuspended;
            if (notificationsSuspended)
            {
                // Need to re-enable notifications since the first Edit (Add+Edit) occurred with collection change notifications suspended
                this.ResumeNotifications();
            }

            this.RefreshOnItemAction(addedItem, action);
            if (notificationsSuspended)
            {
                this.SuspendNotifications();
            }
        }

        public virtual void CancelNew()
        {
            this.VerifyRefreshNotDeferred();
            // CurrentAddItem is cleared before removal, so the source's Remove notification does
            // not call CancelNew again.
            if (this.CurrentAddItem != null)
            {
                var addedItem = this.CurrentAddItem;
                this.CurrentAddItem = null;
                this.Remove(addedItem);
                // The item's own changes are cancelled after it has left the source.
                CancelEditItem(addedItem);
                this.ChangeCurrencyOnCancelNew();
            }
        }

        private void ChangeCurrencyOnCancelNew()
        {
            // After a cancelled add, currency returns to the end where the placeholder sits: the
            // first item for a placeholder at the beginning, otherwise the last.
            if (this.NewItemPlaceholderPosition == NewItemPlaceholderPosition.AtBeginning)
            {
                this.MoveCurrentToFirst();
            }
            else
            {
                this.MoveCurrentToLast();
            }
        }

        public virtual void EditItem(object item)
        {
            this.VerifyRefreshNotDeferred();

            // Editing the item already being edited does nothing; BeginEdit runs only for
            // IEditableObject items.
            if (this.CurrentEditItem != item)
            {
                this.CurrentEditItem = item;
                BeginEditItem(item);
            }
        }

        public virtual void CommitEdit()
        {
            // Nothing happens without an edit in progress, and the deferral check runs only in
            // that case.
            if (this.CurrentEditItem != null)
            {
                this.VerifyRefreshNotDeferred();
                EndEditItem(this.CurrentEditItem);
                var editItem = this.CurrentEditItem;
                this.CurrentEditItem = null;

                // The edit is replayed as an item action, so a changed item can move, leave the
                // view or re-enter it.
                this.RefreshOnItemAction(editItem, ItemAction.Edit);
            }
        }

        public virtual void CancelEdit()
        {
            this.VerifyRefreshNotDeferred();
            // Safe to call with no edit in progress, since ExecuteAs ignores a null item.
            CancelEditItem(this.CurrentEditItem);
            this.CurrentEditItem = null;
        }

        public virtual void Remove(object item)
        {
            // Removes from the source, not only from the view.
            this.RemoveItemFromSource(item);
        }

        public virtual void RemoveAt(int index)
        {
            // The index refers to the view, so the view item is fetched first and then removed
            // from the source.
            var item = this.GetItemAt(index);
            this.RemoveItemFromSource(item);
        }

        private void RemoveItemFromSource(object removedItem)
        {
            var sourceList = this.SourceList;
            var source = this.SourceCollection;

            // A source list takes precedence; otherwise a reflected Remove method is used if one
            // exists.
            if (sourceList != null)
            {
                this.RemoveItemFromSourceList(sourceList, removedItem);
            }
            else if (source != null)
            {
                this.RemoveItemFromSourceCollection(source, removedItem);
            }
        }

        private void RemoveItemFromSourceCollection(IEnumerable source, object removedItem)
        {
            var removeMethod = GetRemoveMethod(source);
            if (removeMethod != null)
            {
                // Removal goes through reflection, then the view is updated and the total
                // recounted.
                removeMethod.Invoke(source, new object[] { removedItem });
                this.RefreshOnItemAction(removedItem, ItemAction.Remove);
                this.UpdateTotalItemCount();
            }
        }

        private void RemoveItemFromSourceList(IList list, object removedItem)
        {
            if (list != null)
            {
                // For a notifying source, RefreshOnItemAction leaves the update to the source's
                // own event.
                list.Remove(removedItem);
                this.RefreshOnItemAction(removedItem, ItemAction.Remove);
                this.UpdateTotalItemCount();
            }
        }

        private void EnsureItemConstructor()
        {
            // The lookup runs once, on first need; a missing parameterless public constructor
            // leaves itemConstructorInfo null.
            if (!this.isItemConstructorValid)
            {
                this.itemConstructorInfo = this.ElementType.GetConstructor(Type.EmptyTypes);
                this.isItemConstructorValid = true;
            }
        }

        private void AddNewInternal(object newItem)
        {
            // A negative index means nothing was added, so no add operation starts.
            if (this.AddItemToSource(newItem) >= 0)
            {
                // The item becomes the add item before currency moves to it, and BeginEdit runs
                // last.
                this.CurrentAddItem = newItem;
                this.MoveCurrentTo(newItem);
                BeginEditItem(newItem);
            }
        }

        private int AddItemToSource(object newItem)
        {
            var newItemIndex = -1;
            var sourceList = this.SourceList;
            var source = this.SourceCollection;
            // A source list takes precedence; otherwise a reflected Add method is used.
            if (sourceList != null)
            {
                newItemIndex = this.AddItemToSourceList(newItem, sourceList);
            }
            else if (source != null)
            {
                newItemIndex = this.AddItemToSourceCollection(newItem, source);
            }
            return newItemIndex;
        }

        private int AddItemToSourceList(object newItem, IList sourceList)
        {
            // IList.Add returns the index of the added item, or -1 when nothing was added.
            int newItemIndex = sourceList.Add(newItem);
            this.UpdateElements(newItem);
            return newItemIndex;
        }

        private int AddItemToSourceCollection(object newItem, IEnumerable source)
        {
            int newItemIndex = -1;
            var addMethod = GetAddMethod(source);
            if (addMethod != null)
            {
                addMethod.Invoke(source, new object[] { newItem });
                // The index is read back from the source after the reflected Add call.
                newItemIndex = source.IndexOf(newItem);
                this.UpdateElements(newItem);
            }

            return newItemIndex;
        }

        private void UpdateElements(object newItem)
        {
            // Updates the view, totals and paging count, then ItemCount, in that order, so
            // ItemCount uses the refreshed paging count.
            this.RefreshOnItemAction(newItem, ItemAction.Add);
            this.UpdateTotalItemCount();
            this.InvalidatePagingDeterminativeItemCount();
            this.UpdateItemCount();
        }

        protected virtual object ConstructNewItem()
        {
            // Relies on EnsureItemConstructor having run; AddNew checks CanConstructItem before
            // calling this.
            return this.itemConstructorInfo.Invoke(null);
        }

        private static void BeginEditItem(object item)
        {
            // Starts an edit only on items that implement IEditableObject.
            ExecuteAs<IEditableObject>(item, i => i.BeginEdit());
        }

        private static void EndEditItem(object item)
        {
            // Commits only on items that implement IEditableObject.
            ExecuteAs<IEditableObject>(item, i => i.EndEdit());
        }

        private static void CancelEditItem(object item)
        {
            // Cancels only on items that implement IEditableObject.
            ExecuteAs<IEditableObject>(item, i => i.CancelEdit());
        }

        private static void ExecuteAs<T>(object item, Action<T> action) where T : class
        {
            // Items not of type T, including null, are skipped silently.
            T testableItem = item as T;
            if (testableItem != null)
            {
                action(testableItem);
            }
        }

        internal bool ItemPropertiesAreInitialized
        {
            get { return this.itemPropertiesAreInitialized; }
            set { this.itemPropertiesAreInitialized = value; }
        }

        public ReadOnlyCollection<ItemPropertyInfo> ItemProperties
        {
            get
            {
                // Recomputed when the cache is empty or while ItemPropertiesAreInitialized is
                // false.
                if (this.itemProperties == null || !this.itemPropertiesAreInitialized)
                {
                    this.itemProperties = this.GetItemProperties();
                }

                return this.itemProperties;
            }
        }

        private ReadOnlyCollection<ItemPropertyInfo> GetItemProperties()
        {
            var properties = ItemPropertyInfoHelper.CreateItemProperties(this);
            if (properties == null)
            {
                // A null result becomes an empty collection, so callers never receive null.
                properties = Enumerable.Empty<ItemPropertyInfo>();
            }
            return properties.ToList().ToReadOnlyCollection();
        }

        internal void InvalidateItemProperties()
        {
            // Dropped and announced; the next read of ItemProperties rebuilds the list.
            this.itemProperties = null;
            this.OnPropertyChanged("ItemProperties");
        }


        public virtual Predicate<object> Filter
        {
            get
            {
                // Returns null when no filter descriptor exists.
                if (!this.IsFiltered)
                {
                    return null;
                }

                // Built fresh on every read from the current descriptors and compiled; each call
                // goes through DynamicInvoke.
                var expressionBuilder = new FilterDescriptorCollectionExpressionBuilder(Expression.Parameter(this.ElementType, "item"), this.FilterDescriptors);
                var predicateExpression = expressionBuilder.CreateFilterExpression();
                if (predicateExpression != null)
                {
                    var compiledPredicate = predicateExpression.Compile();
                    return new Predicate<object>((object item) =>
                    {
                        var predicateResult = (bool)compiledPredicate.DynamicInvoke(item);
                        return predicateResult;
                    });
                }

                // If no expression results, the predicate accepts every item.
                return new Predicate<object>((object item) => true);
            }

            set
            {
                // Filtering is configured only through FilterDescriptors.
                throw new NotSupportedException("Setting Filter property is not currently supported. Use FilterDescriptors property instead.");
            }
        }

        SortDescriptionCollection ICollectionView.SortDescriptions
        {
            get
            {
                // Created on first read and bridged to SortDescriptors through
                // OnSortDescriptionsChanged.
                if (sortDescriptions == null)
                {
                    this.sortDescriptions = new SortDescriptionCollection();
                    ((INotifyCollectionChanged)this.sortDescriptions).CollectionChanged += OnSortDescriptionsChanged;
                }
                return this.sortDescriptions;
            }
        }

        ObservableCollection<GroupDescription> ICollectionView.GroupDescriptions
        {
            get
            {
                if (this.groupDescriptions == null)
                {
                    // Created on first read and bridged to GroupDescriptors through
                    // OnGroupDescriptionsChanged.
                    this.groupDescriptions = new ObservableCollection<GroupDescription>();
                    ((INotifyCollectionChanged)this.groupDescriptions).CollectionChanged += OnGroupDescriptionsChanged;
                }
                return this.groupDescriptions;
            }
        }

        protected internal SortDescriptionCollection SortDescriptions
        {
            get
            {
                // Goes through the explicit interface property, so the collection is created and
                // hooked on first use.
                return ((ICollectionView)this).SortDescriptions;
            }
        }

        protected internal ObservableCollection<GroupDescription> GroupDescriptions
        {
            get
            {
                // Goes through the explicit interface property, so the collection is created and
                // hooked on first use.
                return ((ICollectionView)this).GroupDescriptions;
            }
        }


        private void OnSortDescriptionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove are mirrored by member name, a Reset clears all sort descriptors, and
            // Replace or Move are not mirrored.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.AddSortDescriptorsForMatchingSortDescriptions(e.NewItems.OfType<SortDescription>());
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.RemoveSortDescriptorsForMatchingSortDescriptions(e.OldItems.OfType<SortDescription>());
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.SortDescriptors.Clear();
            }
        }

        private SortDescriptor GetSortDescriptorByMember(string member)
        {
            // Only SortDescriptor instances take part in the member lookup; other descriptor types
            // are never matched.
            return this.SortDescriptors.OfType<SortDescriptor>().Where(s => s.Member == member).FirstOrDefault();
        }

        private void AddSortDescriptorsForMatchingSortDescriptions(IEnumerable<SortDescription> addedDescriptions)
        {
            foreach (var sortDescription in addedDescriptions)
            {
                // An existing descriptor for the member only changes its direction, so a member
                // never gets two sort descriptors this way.
                var sortDescriptor = this.GetSortDescriptorByMember(sortDescription.PropertyName);
                if (sortDescriptor != null)
                {
                    sortDescriptor.SortDirection = sortDescription.Direction;
                }
                else
                {
                    var newSortDescriptor = new SortDescriptor
                    {
                        Member = sortDescription.PropertyName,
                        SortDirection = sortDescription.Direction
                    };
                    this.SortDescriptors.Add(newSortDescriptor);
                }
            }
        }

        private void RemoveSortDescriptorsForMatchingSortDescriptions(IEnumerable<SortDescription> removedDescriptions)
        {
            foreach (var sortDescription in removedDescriptions)
            {
                // Removes the descriptor sorting on the removed description's member.
                var sortDescriptor = this.GetSortDescriptorByMember(sortDescription.PropertyName);
                this.SortDescriptors.Remove(sortDescriptor);
            }
        }

        private void OnGroupDescriptionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add and Remove are mirrored by member name, a Reset clears all group descriptors,
            // and Replace or Move are not mirrored.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.AddGroupDescriptorsForMatchingGroupDescriptions(e.NewItems.OfType<GroupDescription>());
            }

            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.RemoveGroupDescriptorsForMatchingGroupDescriptions(e.OldItems.OfType<GroupDescription>());
            }

            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.GroupDescriptors.Clear();
            }
        }

        private void AddGroupDescriptorsForMatchingGroupDescriptions(IEnumerable<GroupDescription> addedDescriptions)
        {
            foreach (var groupDescription in addedDescriptions)
            {
                // Each added description is mapped on its own; an unsupported one throws partway
                // through.
                this.AddOrUpdateGroupDescriptorForGroupDescriptions(groupDescription);
            }
        }

        private void AddOrUpdateGroupDescriptorForGroupDescriptions(GroupDescription description)
        {
            var propertyGroupDescription = description as PropertyGroupDescription;
            if (propertyGroupDescription != null)
            {
                var groupDescriptor = GetGroupDescriptorByMember(propertyGroupDescription.PropertyName);
                // A member that is already grouped is left as it is.
                if (groupDescriptor == null)
                {
                    AddGroupDescriptorForPropetyGroupDescription(propertyGroupDescription);
                }
            }
            else
            {
                // Only PropertyGroupDescription can be mapped, because only it names a member.
                throw new NotSupportedException("Not supported GroupDescription. Only PropertyGroupDescription is supported.");
            }
        }

        private void AddGroupDescriptorForPropetyGroupDescription(PropertyGroupDescription propertyGroupDescription)
        {
            // The new descriptor carries only the member; other settings keep their defaults.
            var groupDescriptor = new GroupDescriptor
                                              {
                                                  Member = propertyGroupDescription.PropertyName
                                              };
            this.GroupDescriptors.Add(groupDescriptor);
        }

        private void RemoveGroupDescriptorsForMatchingGroupDescriptions(IEnumerable<GroupDescription> removedDescriptions)
        {
            foreach (var groupDescription in removedDescriptions)
            {
                // Unsupported description types throw here as well.
                var memberName = QueryableCollectionView.GetGroupingMemberName(groupDescription);
                var groupDescriptor = this.GetGroupDescriptorByMember(memberName);
                this.GroupDescriptors.Remove(groupDescriptor);
            }
        }

        private GroupDescriptor GetGroupDescriptorByMember(string member)
        {
            // Only GroupDescriptor instances take part in the member lookup.
            return this.GroupDescriptors.OfType<GroupDescriptor>().Where(s => s.Member == member).FirstOrDefault();
        }

        private static string GetGroupingMemberName(GroupDescription groupDescription)
        {
            var propertyGroupDescription = groupDescription as PropertyGroupDescription;
            if (propertyGroupDescription != null)
            {
                // The member used for grouping is the description's property name.
                return propertyGroupDescription.PropertyName;
            }
            else
            {
                throw new NotSupportedException("Not supported GroupDescription. Only PropertyGroupDescription is supported.");
            }
        }

        internal void UnsubscribeFromGroupDescriptionsChanged()
        {
            // While unsubscribed, edits to GroupDescriptions are not mirrored into
            // GroupDescriptors.
            this.GroupDescriptions.CollectionChanged -= this.OnGroupDescriptionsChanged;
        }

        internal void SubscribeToGroupDescriptionsChanged()
        {
            // Pairs with UnsubscribeFromGroupDescriptionsChanged; calling it twice attaches the
            // handler twice.
            this.GroupDescriptions.CollectionChanged += this.OnGroupDescriptionsChanged;
        }

        internal void UnsubscribeFromSortDescriptionsChanged()
        {
            ((INotifyCollectionChanged)this.SortDescriptions).CollectionChanged -= this.OnSortDescriptionsChanged;
        }

        internal void SubscribeToSortDescriptionsChanged()
        {
            ((INotifyCollectionChanged)this.SortDescriptions).CollectionChanged += this.OnSortDescriptionsChanged;
        }

        #region IPagedCollectionView members

        /// <summary>
        /// Raised by CompletePageMove after the new index is set and before the refresh.
        /// </summary>
        public event EventHandler<EventArgs> PageChanged;

        /// <summary>
        /// Raised before a page move; setting Cancel stops the move unless the target is -1.
        /// </summary>
        public event EventHandler<PageChangingEventArgs> PageChanging;

        public bool MoveToFirstPage()
        {
            return this.MoveToPage(0);
        }

        public bool MoveToLastPage()
        {
            // Without a count or with paging off there is no last page.
            if (this.TotalItemCount == -1 || this.PageSize == 0)
                return false;

            return this.MoveToPage(this.PageCount - 1);
        }

        public bool MoveToNextPage()
        {
            // Moving past the last page fails, because the target index then reaches PageCount.
            return this.MoveToPage(this.PageIndex + 1);
        }

        public bool MoveToPage(int pageIndex)
        {
            // All page navigation funnels through MoveToPageCore.
            return this.MoveToPageCore(pageIndex);
        }

        internal virtual bool MoveToPageCore(int index)
        {
            // Only -1 and above are accepted; -1 means no page.
            if (index < -1)
                return false;

            // While deferred the target is cached and applied by EndDefer; the call reports false.
            if (this.IsRefreshDeferred)
            {
                this.cachedPageIndex = index;
                this.SetFlag(CollectionViewFlags.IsMoveToPageDeferred, true);
                return false;
            }

            // With paging on, -1 is refused; with paging off PageCount is 0, so -1 is the only
            // index that gets past the next check.
            if (index == -1 && this.PageSize > 0)
                return false;

            // For example PageSize 10 and 25 items give PageCount 3, so MoveToPage(3) fails;
            // staying on the same page also fails.
            if (index >= this.PageCount || this.PageIndex == index)
                return false;

            // A listener cancelling CurrentChanging blocks the page move.
            if (!this.OkToChangeCurrent())
                return false;

            // A cancelled PageChanging stops the move, except a move to -1 that turns paging off.
            if (this.RaisePageChanging(index) && index != -1)
                return false;

            this.IsPageChanging = true;
            this.CompletePageMove(index);
            return true;
        }

        public bool MoveToPreviousPage()
        {
            // From page 0 this asks for -1, which is refused while paging is on.
            return this.MoveToPage(this.PageIndex - 1);
        }

        public virtual bool CanChangePage
        {
            // Page changes are always allowed by this class; subclasses may override it.
            get { return true; }
        }

        public bool IsPageChanging
        {
            // True only between MoveToPageCore setting it and CompletePageMove clearing it.
            get { return this.CheckFlag(CollectionViewFlags.IsPageChanging); }
            protected set
            {
                if (this.CheckFlag(CollectionViewFlags.IsPageChanging) != value)
                {
                    this.SetFlag(CollectionViewFlags.IsPageChanging, value);
                    this.OnPropertyChanged("IsPageChanging");
                }
            }
        }

        /// <summary>
        /// Starts at -1 from the constructor, meaning no page is selected.
        /// </summary>
        private int pageIndexField;
        public int PageIndex
        {
            get { return this.pageIndexField; }
            protected set
            {
                // Only real changes are announced; moving to a page goes through MoveToPage.
                if (this.pageIndexField != value)
                {
                    this.pageIndexField = value;
                    this.OnPropertyChanged("PageIndex");
                }
            }
        }

        private int pageSize;
        /// <summary>
        /// Target page stored while refresh is deferred, -1 when none is pending.
        /// </summary>
        private int cachedPageIndex;
        /// <summary>
        /// Page size stored while refresh is deferred, applied by EndDefer.
        /// </summary>
        private int cachedPageSize;
        public int PageSize
        {
            get { return this.pageSize; }
            set
            {
                // Negative sizes throw; 0 turns paging off.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }

                // While deferred the size is cached and applied when the deferral ends.
                if (this.IsRefreshDeferred)
                {
                    this.cachedPageSize = value;
                    this.SetFlag(CollectionViewFlags.IsUpdatePageSizeDeferred, true);
                    return;
                }

                if (this.pageSize != value)
                {
                    // Changing the page size during an add or edit throws.
                    if (this.CurrentAddItem != null || this.CurrentEditItem != null)
                    {
                        throw new InvalidOperationException("Changing PageSize not allowed during Add or Edit!");
                    }

                    this.pageSize = value;
                    this.OnPropertyChanged("PageSize");
                    // Size 0 leaves paging via page -1; a new size otherwise returns to page 0,
                    // e.g. from PageIndex -1 to 0, and that move refreshes.
                    if (this.pageSize == 0)
                    {
                        this.MoveToPage(-1);
                    }
                    else if (this.PageIndex != 0 && !this.CheckFlag(CollectionViewFlags.IsMoveToPageDeferred))
                    {
                        this.MoveToFirstPage();
                    }
                    else if (this.ShouldRefreshOrDeferOnPageSizeChange)
                    {
                        this.RefreshOrDefer();
                    }
                }
            }
        }

        protected virtual bool ShouldRefreshOrDeferOnPageSizeChange
        {
            // Subclasses return false to skip the refresh when the page size changes on page 0.
            get { return true; }
        }

        private int PageCount
        {
            // Ceiling of ItemCount divided by page size and at least 1; for example 25 items at
            // size 10 give 3 pages and 0 items give 1, while unpaged views report 0.
            get { return this.IsPaged ? Math.Max(1, (int)Math.Ceiling((double)this.ItemCount / (double)this.pageSize)) : 0; }
        }

        internal virtual bool IsPaged
        {
            // Paging is active exactly when PageSize is above zero.
            get { return this.PageSize > 0; }
        }

        private bool RaisePageChanging(int newPageIndex)
        {
            // Returns whether a listener cancelled; without listeners nothing is cancelled.
            var pageChanging = this.PageChanging;
            if (pageChanging != null)
            {
                PageChangingEventArgs args = new PageChangingEventArgs(newPageIndex);
                pageChanging(this, args);
                return args.Cancel;
            }
            return false;
        }

        protected void RaisePageChanged()
        {
            // Reads the event once so the null check and the call see the same delegate.
            var pageChanged = this.PageChanged;
            if (pageChanged != null)
            {
                pageChanged(this, EventArgs.Empty);
            }
        }
        
        protected virtual void CompletePageMove(int newPageIndex)
        {
            // The index is set and IsPageChanging cleared before PageChanged, so listeners see the
            // final state.
            this.PageIndex = newPageIndex;
            this.IsPageChanging = false;

            this.RaisePageChanged();
            // The new page is loaded by the refresh, or later if deferred.
            this.RefreshOrDefer();
        }

        private void InvalidatePaging()
        {
            // Only paged views are affected; while deferred, page 0 is cached for EndDefer instead
            // of moving now.
            if (this.IsPaged)
            {
                if (this.IsRefreshDeferred)
                {
                    this.cachedPageIndex = 0;
                    this.SetFlag(CollectionViewFlags.IsMoveToPageDeferred, true);
                }
                else
                {
                    this.MoveToFirstPage();
                }
            }
        }

        #endregion

        #region IItemCounts members

        public int Count
        {
            get 
            {
                // Throws while refresh is deferred.
                this.VerifyRefreshNotDeferred();
                return this.InternalCount;
            }
        }

        protected virtual int InternalCount
        {
            get
            {
                // Unfiltered and unpaged views, and empty sources, answer from the source total
                // without materializing anything.
                if ((!this.IsFiltered && !this.IsPaged) || this.TotalItemCount == 0)
                {
                    return this.TotalItemCount;
                }

                if (this.IsGrouped)
                {
                    // Grouped views count the leaf items under all groups.
                    return this.Groups.OfType<IGroup>().LeavesCount();
                }

                // Otherwise the materialized list decides, which for a paged view holds only the
                // current page.
                return this.InternalList.Count;
            }
        }

        public virtual int TotalItemCount
        {
            get { return this.totalItemCount; }
            protected set
            {
                // Only real changes are announced, and then ItemCount is synced when no filter is
                // active.
                if (this.totalItemCount != value)
                {
                    this.totalItemCount = value;
                    this.OnPropertyChanged("TotalItemCount");
                    this.OnTotalItemCount();
                }
            }
        }

        private void OnTotalItemCount()
        {
            // Unfiltered views treat every source item as a view item.
            if (!this.IsFiltered)
            {
                this.ItemCount = this.TotalItemCount;
            }
        }

        public virtual int ItemCount
        {
            get 
            {
                // Throws while refresh is deferred.
                this.VerifyRefreshNotDeferred();
                return this.itemCount; 
            }
            private set
            {
                if (this.itemCount != value)
                {
                    this.itemCount = value;
                    this.OnPropertyChanged("ItemCount");
                }
            }
        }

        internal void UpdateItemCount()
        {
            // Recomputed from the current paging, filter and grouping state.
            this.ItemCount = this.GetEffectiveItemCount();
        }

        internal virtual int GetEffectiveItemCount()
        {

            // Paged views count the whole filtered source, or its groups when grouped, so
            // PageCount spans all pages rather than just the loaded one.
            if (this.IsPaged)
            {
                return this.PagingDeterminativeItemCount;
            }

            // Unfiltered ungrouped views use the source total.
            if ((!this.IsFiltered) && (!this.IsGrouped))
            {
                return this.TotalItemCount;
            }

            // Filtered or grouped views count the materialized list, which can trigger
            // materialization.
            return this.InternalList.Count;
        }

        private int PagingDeterminativeItemCount
        {
            get
            {
                // Counted once and cached until InvalidatePagingDeterminativeItemCount resets it
                // to -1.
                if (this.pagingDeterminativeItemCount == -1)
                {
                    this.pagingDeterminativeItemCount = this.GetPagingDeterminativeItemCount();
                }
                return this.pagingDeterminativeItemCount;
            }
        }

        protected virtual int GetPagingDeterminativeItemCount()
        {
            // Counts after filtering and grouping; for example 100 items with 40 passing the
            // filter, grouped into 4 groups, give 4, so paging then runs over groups.
            return this.QueryableSourceCollection.Where(this.FilterDescriptors).GroupBy(GroupDescriptors).Count();
        }

        protected virtual void InvalidatePagingDeterminativeItemCount()
        {
            // The next read of PagingDeterminativeItemCount recounts from the source.
            this.pagingDeterminativeItemCount = -1;
        }

        #endregion
    }
}

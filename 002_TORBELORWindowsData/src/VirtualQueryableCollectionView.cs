/*
 * Keeps a local source list with one slot per virtual item, filled with the element type's default
 * value, and replaces those slots with real items in batches as rows are read. GetItemAt returns a
 * cached instance of a generated type for any slot that is not loaded yet, then starts a batch of
 * LoadSize indexes beginning at that position. With a queryable source, the batch comes from
 * filtering, sorting, skipping and taking on the query; otherwise an ItemsLoading handler can
 * supply items through Load. Loaded items are written into the source through the dispatcher and
 * tracked in index lists, which Reset notifications, paging changes and ResetItems clear. IList
 * edits are applied to both the original list and the local source.
 */
using TORBELOR.Windows.Controls.Design;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Threading;

namespace TORBELOR.Windows.Data
{
    public class VirtualQueryableCollectionView : QueryableCollectionView, IList
    {
        /// <summary>
        /// Inside this class the name Dispatcher resolves to this nested type, so the
        /// Dispatcher.BeginInvoke calls below go through this helper and not through the WPF type.
        /// </summary>
        internal class Dispatcher
        {
            public static void BeginInvoke(Action action)
            {
                System.Windows.Threading.Dispatcher dispatcher = null;
                bool isInDesignMode = false;

                // A background thread has no running dispatcher of its own, so its work goes to
                // the application dispatcher, as it does when ShouldUseApplicationDispatcher is set.
                if (!ShouldUseApplicationDispatcher)
                {
                    dispatcher = System.Windows.Threading.Dispatcher.FromThread(System.Threading.Thread.CurrentThread);
                }

                if (dispatcher == null)
                {
                    dispatcher = Application.Current != null ? Application.Current.Dispatcher : null;
                }

                isInDesignMode = Designer.IsInDesignMode;

                // In design mode, or when no dispatcher was found, the action runs synchronously
                // on the caller's thread, so Load and RefreshSource complete before they return.
                if (dispatcher != null && !isInDesignMode)
                {
                    dispatcher.BeginInvoke(action);
                }
                else
                {
                    action();
                }
            }

            /// <summary>
            /// When true, work is posted to Application.Current's dispatcher instead of the calling
            /// thread's, and runs inline if there is no application.
            /// </summary>
            internal static bool ShouldUseApplicationDispatcher { get; set; }
        }
#region IList

        /// <summary>
        /// The source as it was passed in. OriginalList and Query are rebuilt from it on each
        /// access, while the base class only sees the empty typed collection made by
        /// CreateSourceCollection.
        /// </summary>
        private IEnumerable enumerable;
        
        /// <summary>
        /// With no source, enumerable stays null, so Query and OriginalList are null and the view
        /// works only on its own slot list.
        /// </summary>
        public VirtualQueryableCollectionView()
            : base(CreateSourceCollection(Enumerable.Empty<object>()))
        {
        }

        public VirtualQueryableCollectionView(IEnumerable source)
            : this(source, null)
        {
        }

        public VirtualQueryableCollectionView(IEnumerable source, Type itemType)
            : base(CreateSourceCollection(source, itemType), itemType)
        {
            enumerable = source;

            // If we are virtualizing a custom IQueryable we need to get the Count from the Query
            if (Query != null)
            {
                // Setting the count also refills Source with that many placeholder slots through
                // RefreshSource.
                VirtualItemCount = Query.Count();
            }
        }

        /// <summary>
        /// Edits are copied to this list. It is the source itself when that is an IList, or the
        /// collection behind an ICollectionView. For any other enumerable it is null, which makes
        /// IsOriginalListFixedSize true and turns off adding and removing.
        /// </summary>
        private IList OriginalList
        {
            get
            {
                var list = enumerable as IList;
                if (list != null)
                {
                    return list;
                }

                var view = enumerable as ICollectionView;
                if (view != null)
                {
                    return view.SourceCollection as IList;
                }

                return null;
            }
        }

        private static IEnumerable CreateSourceCollection(IEnumerable source)
        {
            return CreateSourceCollection(source, null);
        }

        private static IEnumerable CreateSourceCollection(IEnumerable source, Type itemType)
        {
            if (source != null)
            {
                // An explicit itemType takes precedence; otherwise the element type comes from the
                // queryable built over the source. The result is always a new, empty
                // RadObservableCollection of that type, never the source itself, so placeholder
                // slots can be written into it.
                var elementType = itemType != null ? itemType : QueryableFactory.CreateQueryable(source).ElementType;
                if (elementType != null)
                {
                    return (IEnumerable)Activator.CreateInstance(typeof(RadObservableCollection<>).MakeGenericType(elementType));
                }
            }
            return null;
        }

        internal override IQueryable FilterAndSortQueryableSourceCollection
        {
            get
            {
                // With a query, filtering and sorting run on the query. Otherwise the local slots
                // are filtered and sorted, null entries are dropped, and the result is cast back
                // to the type of the first element.
                if (this.Query != null)
                {
                    return this.Query.Where(this.FilterDescriptors).Sort(this.SortDescriptors);
                }
                else
                {
                    return (from i in QueryableSourceCollection.CastToFirstElementType().AsQueryable()
                                                  .Where(this.FilterDescriptors).Sort(this.SortDescriptors).OfType<object>()
                            where i != null
                            select i).CastToFirstElementType().AsQueryable();
                }
            }
        }

        internal IList Source { get { return (IList)this.SourceCollection; } }

        internal IQueryable Query
        {
            get
            {
                // Computed from enumerable on every access rather than stored; ItemType narrows
                // the element type when one was given.
                return enumerable != null ? QueryableFactory.CreateQueryable(enumerable, ItemType) : null;
            }
        }

        private Type dynamicElementType;

        /// <summary>
        /// Runtime type generated to represent the placeholder elements of items that are not loaded yet.
        /// </summary>
        internal Type DynamicElementType
        {
            get
            {
                // Built lazily from the current ItemProperties. SetElementType clears it through
                // InvalidateDynamicElementType, so the next placeholder matches the new set of
                // properties.
                if (this.dynamicElementType == null)
                {
                    // Value-type properties are made nullable so that every property of a
                    // placeholder instance can hold null.
                    IEnumerable<DynamicProperty> itemProperties = ItemProperties.Select(i => new DynamicProperty(i.Name, GetNullableType(i.PropertyType)));
                    this.dynamicElementType = ClassFactory.Instance.GetDynamicClass(itemProperties);
                }

                return this.dynamicElementType;
            }
        }

        internal static Type GetNullableType(Type type)
        {
            // Example: int becomes int?, while string and int? are returned unchanged.
            if (!type.IsValueType ||
                (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)))
            {
                return type;
            }
            else
            {
                return typeof(Nullable<>).MakeGenericType(type);
            }
        }

        public override int IndexOf(object item)
        {
            int index = base.IndexOf(item);
            if (index < -1 || index > this.Count)
            {
                return -1;
            }

            return index;
        }

        public override object GetItemAt(int index)
        {
            if (index == -1)
            {
                return null;
            }

            // Paged callers pass indexes relative to the page; with PageSize 20 and PageIndex 2,
            // index 5 maps to source slot 45.
            if (IsPaged)
            {
                index = (this.PageIndex * this.PageSize) + index;
            }

            object item = index >= 0 && index < Source.Count ? Source[index] : null;
            // A slot still holding the default value is not loaded yet. The placeholder made for
            // it is stored in cache, so later reads of the same slot return the same object until
            // LoadItems replaces it.
            if (item == TypeExtensions.DefaultValue(ElementType) && !cache.TryGetValue(index, out item))
            {
                item = Activator.CreateInstance(DynamicElementType);
                cache[index] = item;
            }

            // Every read, whether the slot is loaded or not, may start a batch load at this
            // absolute index.
            LoadItemsIfNeededForIndex(index);
            return item;
        }

        /// <summary>
        /// Absolute source indexes that LoadItems has already filled.
        /// </summary>
        private List<int> loadedIndexes = new List<int>();

        /// <summary>
        /// The batch currently pending, starting at the index that triggered it; LoadItems clears
        /// it after writing.
        /// </summary>
        private List<int> indexesToLoad = new List<int>();

        /// <summary>
        /// Placeholder objects handed out for unloaded slots, keyed by absolute index.
        /// GenerateCollectionChangedArgs also reads them to fill in the old item of Remove and
        /// Replace notifications.
        /// </summary>
        private Dictionary<int, object> cache = new Dictionary<int, object>();

        /// <summary>
        /// Indexes that have been requested but not yet written. LoadItems removes each entry as it
        /// writes that slot, so a slot is not requested twice while a request for it is pending.
        /// </summary>
        private List<int> requestedIndexes = new List<int>();

        private void LoadItemsIfNeededForIndex(int index)
        {
            // Indexes already in the pending batch or waiting for data are skipped, so scrolling
            // over a range that is loading does not raise new requests.
            if (indexesToLoad.Contains(index) || requestedIndexes.Contains(index))
            {
                return;
            }

            if (!loadedIndexes.Contains(index))
            {
                // Example: with LoadSize 10, Source.Count 25 and index 20, the batch is 20 to 24,
                // minus any indexes already pending or loaded. With LoadSize 0 the batch is empty
                // and nothing is requested.
                this.indexesToLoad = Enumerable.Range(index, this.LoadSize)
                                        .Where(i => i < Source.Count && !indexesToLoad.Contains(i) && !loadedIndexes.Contains(i))
                                        .ToList();
            }

            if (indexesToLoad.Count > 0 && !loadedIndexes.Contains(index))
            {
                // The whole batch is marked as requested before ItemsLoading is raised, so a read
                // made from inside a handler returns early instead of starting a second request.
                requestedIndexes.AddRange(indexesToLoad);

                // Both the event and the query describe the batch by its first index and its
                // length.
                var startIndex = indexesToLoad.FirstOrDefault();
                var count = indexesToLoad.Count;

                if (ItemsLoading != null)
                {
                    VirtualQueryableCollectionViewItemsLoadingEventArgs args = new VirtualQueryableCollectionViewItemsLoadingEventArgs() { StartIndex = startIndex, ItemCount = count };
                    ItemsLoading(this, args);
                    // When a handler cancels, the method returns before IsRequestingItems is set
                    // and before the query runs.
                    if (args.Cancel)
                    {
                        return;
                    }
                }
                
                IsRequestingItems = true;
                if (this.Query != null)
                {
                    // The slice is taken from the filtered and sorted query so that absolute
                    // indexes match query positions; a start of 20 and a count of 5 becomes
                    // Skip(20).Take(5).
                    this.Load(startIndex, this.Query.Where(this.FilterDescriptors).Sort(this.SortDescriptors).Skip(startIndex).Take(count));
                }
            }
        }

        public void Load(int startIndex, IEnumerable items)
        {
            // The writes to Source, and the enumeration of items, which runs any deferred query,
            // happen in the dispatcher callback, or inline when the helper finds no dispatcher.
            Dispatcher.BeginInvoke(() => this.LoadItems(startIndex, items));
        }

        private void LoadItems(int startIndex, IEnumerable items)
        {
            // A start index outside the current slots is ignored completely, including the
            // ItemsLoaded event and resetting IsRequestingItems.
            if (startIndex >= 0 && startIndex < Source.Count)
            {
                int firstIndex = startIndex;
                foreach (var newItem in items)
                {
                    this.requestedIndexes.Remove(startIndex);

                    // Stops when more items arrive than slots remain; with 25 slots and a start of
                    // 22, only three items are written.
                    if (startIndex >= Source.Count)
                    {
                        break;
                    }

                    if (!cache.ContainsKey(startIndex))
                    {
                        cache[startIndex] = newItem;
                    }

                    Source[startIndex] = newItem;

                    if (cache.ContainsKey(startIndex))
                    {
                        cache.Remove(startIndex);
                    }

                    if (!loadedIndexes.Contains(startIndex))
                    {
                        loadedIndexes.Add(startIndex);
                    }

                    startIndex++;
                }

                // Clearing the batch lets the next read of an unloaded index start a new one.
                this.indexesToLoad.Clear();

                if (ItemsLoaded != null)
                {
                    ItemsLoaded(this, new VirtualQueryableCollectionViewItemsLoadedEventArgs() { StartIndex = firstIndex, Items = items });
                }
                IsRequestingItems = false;
            }
        }

        private bool isLoadingItems;

        /// <summary>
        /// True from the moment a batch passes ItemsLoading until LoadItems has written it.
        /// PropertyChanged is raised only when the value actually changes.
        /// </summary>
        public virtual bool IsRequestingItems
        {
            get
            {
                return isLoadingItems;
            }
            protected internal set
            {
                if (isLoadingItems != value)
                {
                    isLoadingItems = value;
                    this.OnPropertyChanged("IsRequestingItems");
                }
            }
        }

        public event EventHandler<VirtualQueryableCollectionViewItemsLoadingEventArgs> ItemsLoading;

        public event EventHandler<VirtualQueryableCollectionViewItemsLoadedEventArgs> ItemsLoaded;

        #region VirtualItemCount

        private int virtualItemCount;

        /// <summary>
        /// Setting a different value refills Source through RefreshSource. When a dispatcher is
        /// used, Source.Count can lag behind the new value until the dispatcher runs the refill.
        /// </summary>
        public int VirtualItemCount
        {
            get { return this.virtualItemCount; }
            set
            {
                if (this.virtualItemCount != value)
                {
                    this.virtualItemCount = value;
                    this.RefreshSource();
                    this.OnPropertyChanged(new PropertyChangedEventArgs("VirtualItemCount"));
                }
            }
        }

        private int loadSize;

        /// <summary>
        /// The number of indexes per request. It starts at 0, and at 0 no loads are issued.
        /// Changing it raises Reset, which clears the load tracking unless the view is paged.
        /// </summary>
        public int LoadSize
        {
            get
            {
                return this.loadSize;
            }

            set
            {
                if (this.loadSize != value)
                {
                    this.loadSize = value;
                    this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            }
        }

        /// <summary>
        /// Discards all slots, loaded or not, and adds VirtualItemCount default values. The
        /// tracking lists are not cleared here; the Reset that follows clears them only for
        /// asynchronous, unpaged views.
        /// </summary>
        private void RefreshSource()
        {
            Dispatcher.BeginInvoke(() =>
            {
                ((ISuspendNotifications)Source).SuspendNotifications();

                object defaultValue = TypeExtensions.DefaultValue(ElementType);
                this.Source.Clear();
                for (int i = 0; i < this.VirtualItemCount; i++)
                {
                    this.Source.Add(defaultValue);
                }

                ((ISuspendNotifications)Source).ResumeNotifications();

                if (IsAsynchronous)
                {
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
            });
        }

        internal override void OnRefresh()
        {
            base.OnRefresh();
            // Asynchronous views also get an explicit Reset after the base refresh. Through
            // OnCollectionChanged, this clears the load tracking when the view is not paged.
            if (IsAsynchronous)
            {
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }
#endregion

        private void ClearSource()
        {
            ((ISuspendNotifications)Source).SuspendNotifications();
            ResetItems();
            ((ISuspendNotifications)Source).ResumeNotifications();
        }

        /// <summary>
        /// Forgets everything loaded and turns every slot back into a placeholder, so later reads
        /// request the data again. Source must hold at least VirtualItemCount slots.
        /// </summary>
        public void ResetItems()
        {
            this.cache.Clear();
            this.indexesToLoad.Clear();
            this.loadedIndexes.Clear();
            this.requestedIndexes.Clear();
            object defaultValue = TypeExtensions.DefaultValue(ElementType);
            for (int i = 0; i < this.VirtualItemCount; i++)
            {
                this.Source[i] = defaultValue;
            }
        }

        /// <summary>
        /// Resets only one range and its tracking entries; for example, start 10 and count 5 clears
        /// slots 10 to 14. The range must lie inside Source.
        /// </summary>
        public void ResetItems(int startIndex, int count)
        {
            object defaultValue = TypeExtensions.DefaultValue(ElementType);
            for (int i = startIndex; i < startIndex + count; i++)
            {
                this.Source[i] = defaultValue;

                if (cache.ContainsKey(i))
                {
                    cache.Remove(i);
                }

                if (indexesToLoad.Contains(i))
                {
                    indexesToLoad.Remove(i);
                }
                
                if (loadedIndexes.Contains(i))
                {
                    loadedIndexes.Remove(i);
                }
                
                if (requestedIndexes.Contains(i))
                {
                    requestedIndexes.Remove(i);
                }
            }
        }

#region Custom Collection Changed processing

        /// <summary>
        /// The grouped view turned into a list. It is built on the first InternalList access while
        /// grouped and dropped on Reset or a paging change.
        /// </summary>
        private IList groupedList;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // A Reset invalidates every loaded position, except in paged mode, where
            // InvalidatePagingAndRefresh does the clearing; the cached item count is reset in both
            // cases.
            if (args != null && args.Action == NotifyCollectionChangedAction.Reset)
            {
                if (!this.IsPaged)
                {
                    this.cache.Clear();
                    this.indexesToLoad.Clear();
                    this.loadedIndexes.Clear();
                    this.requestedIndexes.Clear();
                    groupedList = null;
                }

                this.itemCount = -1;
            }

            base.OnCollectionChanged(args);
        }

        internal override void ProcessCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            // Make sure when we add to an empty collection that we set the ElementType on the VirtualQueryableCollectionView
            base.ProcessCollectionChanged(GenerateCollectionChangedArgs(args));
        }
#endregion

#region IList Members

        /// <summary>
        /// The returned index is the position in the local source, not in the original list.
        /// </summary>
        public int Add(object value)
        {
            if (OriginalList != null)
            {
                OriginalList.Add(value);
            }

            int index = Source.Add(value);

            return index;
        }

        public override void Remove(object item)
        {
            // This runs before the item leaves either list.
            UpdateLoadedIndexesOnRemove();

            if (OriginalList != null)
            {
                OriginalList.Remove(item);
            }

            base.Remove(item);
        }

        public override void RemoveAt(int index)
        {
            UpdateLoadedIndexesOnRemove();

            if (OriginalList != null)
            {
                OriginalList.RemoveAt(index);
            }

            base.RemoveAt(index);
        }

        public override object AddNew()
        {
            // The item created by the base is also appended to the original list; CancelNew
            // removes it from there again.
            object ret = base.AddNew();
            if (OriginalList != null)
            {
                OriginalList.Add(ret);
            }
            return ret;
        }

        public override void CancelNew()
        {
            if (OriginalList != null && CurrentAddItem != null)
            {
                OriginalList.Remove(CurrentAddItem);
            }
            base.CancelNew();
        }

        public override bool CanAddNew
        {
            get
            {
                // Both flags depend on the original list. A source that is neither an IList nor an
                // ICollectionView over one counts as fixed size, so adding and removing are
                // refused.
                return !IsOriginalListFixedSize && CanConstructItem;
            }
        }

        public override bool CanRemove
        {
            get
            {
                return !IsOriginalListFixedSize;
            }
        }

        internal bool IsOriginalListFixedSize
        {
            get
            {
                var originalList = OriginalList;
                return originalList == null || originalList.IsFixedSize;
            }
        }

        /// <summary>
        /// Update the loaded indexes collection
        /// </summary>
        private void UpdateLoadedIndexesOnRemove()
        {
            if (loadedIndexes.Count > 0)
            {
                loadedIndexes.Remove(loadedIndexes.Last());
            }
        }
#endregion

        /// <summary>
        /// Rewrites raw Source notifications. Add and Replace set the element type from the first
        /// new item while it is still object. Remove and Replace use the cached placeholder when
        /// the old item is null, so listeners receive the object they were shown for that slot.
        /// </summary>
        internal NotifyCollectionChangedEventArgs GenerateCollectionChangedArgs(NotifyCollectionChangedEventArgs e)
        {
            NotifyCollectionChangedEventArgs args = e;
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    object elementTypeToBe = e.NewItems != null ? e.NewItems.OfType<object>().FirstOrDefault() : null;
                    if (elementTypeToBe != null)
                    {
                        this.SetElementType(elementTypeToBe.GetType());
                    }
                    break;

                case NotifyCollectionChangedAction.Remove:
                    object oldElementTypeToBe = (e.OldItems != null) ? e.OldItems.OfType<object>().FirstOrDefault() : null;
                    args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove,
                                                                    new List<object>() { oldElementTypeToBe != null ? oldElementTypeToBe : this.GetItemFromCache(e.OldStartingIndex) },
                                                                    e.OldStartingIndex);
                    break;

                case NotifyCollectionChangedAction.Replace:
                    object oldElementThatNeedsToBeRemoved = (e.OldItems != null) ? e.OldItems.OfType<object>().FirstOrDefault() : null;
                    // Only the first new item and the first old item are carried over, so a
                    // Replace is treated as a change to a single slot.
                    args = new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace,
                                                                    e.NewItems.OfType<object>().FirstOrDefault(),
                                                                    oldElementThatNeedsToBeRemoved != null ? oldElementThatNeedsToBeRemoved : this.GetItemFromCache(e.NewStartingIndex),
                                                                    e.NewStartingIndex);

                    object elementTypeToBe2 = e.NewItems != null ? e.NewItems.OfType<object>().FirstOrDefault() : null;
                    if (elementTypeToBe2 != null)
                    {
                        this.SetElementType(elementTypeToBe2.GetType());
                    }

                    break;
            }

            return args;
        }

        private object GetItemFromCache(int index)
        {
            if (this.cache.ContainsKey(index))
            {
                return this.cache[index];
            }

            return null;
        }

        /// <summary>
        /// This takes effect only while the element type is still object, so the first non-null
        /// item seen fixes the type and later items of other types do not change it.
        /// </summary>
        internal void SetElementType(Type type)
        {
            if (this.elementType == typeof(object))
            {
                this.elementType = type;
                this.InvalidateItemProperties();
                this.InvalidateDynamicElementType();
            }
        }

        private void InvalidateDynamicElementType()
        {
            this.dynamicElementType = null;
        }

        /// <summary>
        /// Overridden with an empty body, so the base class's response to an element type change
        /// does not run for this view.
        /// </summary>
        internal override void OnElementTypeChanged()
        {
        }

        internal override bool ShouldAdjustCollectionChangedArgs
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Paged views use the base page list and grouped views a list built once from
        /// QueryableView. All other views read Source directly, placeholder slots included.
        /// </summary>
        protected internal override IList InternalList
        {
            get
            {
                if (this.IsPaged)
                {
                    return base.InternalList;
                }

                if (this.IsGrouped)
                {
                    if (this.groupedList == null)
                    {
                        this.groupedList = this.QueryableView.ToIList();
                    }

                    return this.groupedList;
                }

                return this.Source;
            }
        }

        private Type elementType = typeof(object);

        /// <summary>
        /// The element type of the list
        /// </summary>
        internal override Type ElementType
        {
            // A query's element type always takes precedence. Otherwise the type set by
            // SetElementType is used, which stays object until the first item is seen.
            get
            {
               if (this.Query != null)
               {
                    return this.Query.ElementType;
               }
               else
               {
                   return this.elementType;
               }
            }
        }

        protected override void InvalidatePagingAndRefresh()
        {
            // In paged mode all tracking, cached counts and the grouped list are dropped, and
            // every slot is turned back into a placeholder before the base rebuilds the page.
            if (this.IsPaged)
            {
                this.cache.Clear();
                this.indexesToLoad.Clear();
                this.loadedIndexes.Clear();
                this.requestedIndexes.Clear();
                groupedList = null;
                itemCount = -1;
                internalCount = -1;

                this.ClearSource();
            }

            base.InvalidatePagingAndRefresh();
        }

        /// <summary>
        /// Grouping uses the query when there is one and the local slots otherwise, after filtering
        /// and sorting. Paging without grouping pages the queryable source directly.
        /// </summary>
        protected override IQueryable CreateView()
        {
            if (this.IsGrouped)
            {
                return (this.Query != null ? this.Query : this.QueryableSourceCollection).Where(this.FilterDescriptors)
                                                                                         .Sort(this.SortDescriptors)
                                                                                         .GroupBy(this.GroupDescriptors)
                                                                                         .Page(this.PageIndex, this.PageSize);
            }

            // Use this optimized IQueryable to do paging
            if (this.IsPaged)
            {
                return this.QueryableSourceCollection.Page(this.PageIndex, this.PageSize);
            }

            return this.QueryableSourceCollection;
        }

        // This will be the same as the source collection unless VirtualQueryableCollectionView is initialized with a custom IQueryable
        public override IQueryable QueryableSourceCollection { get { return Query != null ? Query : Source.AsGenericEnumerable().AsQueryable(); } }

#region ItemCount

        /// <summary>
        /// With a query and active filters, the count comes from the filtered query and is cached
        /// in itemCount until a Reset. Otherwise the base count is capped: never above
        /// VirtualItemCount and, when unpaged, never above Count. Example: a base count of 120 with
        /// VirtualItemCount 100 gives 100.
        /// </summary>
        public override int ItemCount 
        { 
            get
            {
                if (IsFiltered)
                {
                    if (Query != null)
                    {
                        if (itemCount == -1)
                        {
                            this.itemCount = Query.Where(this.FilterDescriptors).Count();
                        }

                        return this.itemCount;
                    }
                }

                int count = base.ItemCount;
                return count > VirtualItemCount ? VirtualItemCount : (count > Count && !IsPaged ? Count : count);
            }
        }

        /// <summary>
        /// Uses the same -1 "not computed" convention; only InvalidatePagingAndRefresh resets it.
        /// </summary>
        private int internalCount = -1;

        /// <summary>
        /// For an unpaged, filtered view over a query, the value always ends up equal to ItemCount.
        /// Otherwise it is the base count, capped at VirtualItemCount.
        /// </summary>
        protected override int InternalCount
        {
            get
            {
                if (!this.IsPaged && this.IsFiltered && this.Query != null)
                {
                    if (this.internalCount == -1)
                    {
                        this.internalCount = this.Query.Where(this.FilterDescriptors).Count();
                    }

                    if (this.internalCount != this.ItemCount)
                    {
                        this.internalCount = this.ItemCount;
                    }

                    return this.internalCount;
                }

                int count = base.InternalCount;
                return count > VirtualItemCount ? VirtualItemCount : count;
            }
        }


        /// <summary>
        /// -1 means not computed yet; both a Reset and InvalidatePagingAndRefresh set it back to
        /// -1.
        /// </summary>
        private int itemCount = -1;

#endregion
#endregion

        #region IEnumerable

        /// <summary>
        /// Enumerates the raw slots without starting any loads, so unloaded positions come back as
        /// the default value, not as cached placeholders.
        /// </summary>
        public override IEnumerator GetEnumerator()
        {
            for (int i = 0; i < Source.Count; i++)
            {
                yield return Source[i];
            }
        }
        #endregion

        #region IList

        public void Insert(int index, object value)
        {
            if (OriginalList != null)
            {
                OriginalList.Insert(index, value);
            }

            Source.Insert(index, value);
        }

        public bool IsFixedSize
        {
            get { return IsOriginalListFixedSize; }
        }

        /// <summary>
        /// Reads go through GetItemAt, so they return placeholders and start loads; indexes outside
        /// Source return null. Writes go straight to Source and touch neither the original list nor
        /// the tracking lists.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                if (index < 0 || index >= Source.Count)
                {
                    return null;
                }

                return GetItemAt(index);
            }
            set { Source[index] = value; }
        }

        #endregion

        #region ICollection

        public void CopyTo(Array array, int index)
        {
            Source.CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return Source.SyncRoot; }
        }

        /// <summary>
        /// Empties both lists but leaves the cache and the index tracking as they are.
        /// </summary>
        public void Clear()
        {
            if (OriginalList != null)
            {
                OriginalList.Clear();
            }

            Source.Clear();
        }

        public bool IsReadOnly
        {
            get { return IsOriginalListFixedSize; }
        }

        /// <summary>
        /// Paged views report PageSize; all others report ItemCount.
        /// </summary>
        int ICollection.Count
        {
            get
            {
                return this.IsPaged ? this.PageSize : this.ItemCount;
            }
        }

        #endregion
    }

    /// <summary>
    /// Items is the same enumerable that was passed to Load, so enumerating it again runs any
    /// deferred query again.
    /// </summary>
    public class VirtualQueryableCollectionViewItemsLoadedEventArgs : CancelEventArgs
    {
        public int StartIndex { get; internal set; }

        public IEnumerable Items { get; internal set; }
    }

    /// <summary>
    /// Cancel is read after all handlers have run; when it is set, the query is not run for this
    /// batch.
    /// </summary>
    public class VirtualQueryableCollectionViewItemsLoadingEventArgs : CancelEventArgs
    {
        public int StartIndex { get; internal set; }

        /// <summary>
        /// ItemCount in this case represents the number of items to request and not the total count of the
        /// collection.
        /// </summary>
        public int ItemCount { get; internal set; }
    }
}

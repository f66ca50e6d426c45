/*
 * Presents one list, collection-view, editable-view and paged-view surface over either a lazily
 * created inner view or an external items source. Almost every member is delegated to the
 * QueryableCollectionView held in CollectionView. SetItemsSource and ClearItemsSource switch
 * modes: they detach all listeners, dispose the old view in most cases, swap the view, rebind the
 * local filter, sort and group descriptors through tracked managers, then resubscribe and raise
 * reset events. Add, edit and remove go to whichever editable view the source offers. A suspend
 * flag holds back notifications and freezes Count during an add or edit transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Add, Insert, Clear and the indexer setter throw while an items source is in use, and IList
    /// reports itself fixed and read-only then; other members delegate in both modes.
    /// </summary>
    public class DataItemCollection : IList, ICollection, IEnumerable, IQueryableCollectionView, IItemProperties, IEditableCollectionView, IEditableCollectionViewAddNewItem, ICollectionView, INotifyCollectionChanged, INotifyPropertyChanged, IPagedCollectionView
    {
        /// <summary>
        /// Last Count announced through PropertyChanged. It starts at -1 so the first collection
        /// change from the view raises a Count notification even when the count is zero.
        /// </summary>
        private int oldCount = -1;

        /// <summary>
        /// No view exists yet. The descriptor-to-description converters are registered here.
        /// SetItemsSource clears them and registers them again only for sources that are not a
        /// QueryableCollectionView.
        /// </summary>
        internal DataItemCollection()
        {
            // An empty sequence rather than null, so the type checks made against SourceCollection
            // simply fail until a real source is set.
            this.SourceCollection = Enumerable.Empty<object>();
            this.collectionManagers = new ObservableCollectionManagerCollection();
            this.BindDescriptorsToDescriptions();
        }

        /// <summary>
        /// Adds through the inner view, creating and adopting it on first use, and returns the
        /// index it gives. If nothing is current afterwards, currency moves to the first item, so a
        /// list filled by Add has a current item.
        /// </summary>
        public int Add(object value)
        {
            EnsureIsUsingInternalView();
            int result = this.InternalView.Add(value);
            this.EnsureDefaultCurrentPosition();
            return result;
        }

        public void Clear()
        {
            // In inner-view mode with no inner view created yet, nothing happens and no view is
            // created.
            if (IsUsingItemsSource)
                throw new InvalidOperationException("Operation is not valid while ItemsSource is in use. Access and modify elements with ItemsControl.ItemsSource instead.");
            else if (this.InternalView != null)
                this.InternalView.Clear();
        }


        /// <summary>
        /// Returns false when no view can be obtained, and also for the item being added while
        /// notifications are suspended, even if the view already holds it.
        /// </summary>
        public bool Contains(object value)
        {
            if (!EnsureCollectionView())
                return false;
            else if (!this.ActionIsAllowedForItem(value))
                return false;
            else
                return this.CollectionView.Contains(value);
        }

        /// <summary>
        /// While notifications are suspended, the pending add item is hidden from lookups, so
        /// Contains, IndexOf and GroupIndexOf treat it as absent until the commit resumes them.
        /// Outside suspension the current add item is never looked up and every value is allowed.
        /// </summary>
        internal bool ActionIsAllowedForItem(object value)
        {
            return !NotificationsSuspended || !object.Equals(value, this.GetCurrentAddItem());
        }
        
        /// <summary>
        /// The editable target's add item comes first. If it has none, the add item of
        /// CollectionView is used, since the source and the view can be different objects. Null
        /// means neither reports an add in progress.
        /// </summary>
        private object GetCurrentAddItem()
        {
            if (this.EditableCollectionView == null)
                return null;
            object currentAddItem = CurrentAddItem;
            if (currentAddItem == null)
                currentAddItem = this.CollectionView != null ? this.CollectionView.CurrentAddItem : null;
            return currentAddItem;
        }

        /// <summary>
        /// Returns -1 when there is no view or the value is the hidden pending add item.
        /// RefreshCollectionViewAndResumeNotifications calls this only after resuming, so the new
        /// item can be found there.
        /// </summary>
        public int IndexOf(object value)
        {
            if (!EnsureCollectionView())
                return -1;
            else if (!this.ActionIsAllowedForItem(value))
                return -1;
            else
                return this.CollectionView.IndexOf(value);
        }

        /// <summary>
        /// Same guards as IndexOf, but the position comes from the view's grouped layout through
        /// GroupIndexOf.
        /// </summary>
        internal int GroupIndexOf(object value)
        {
            if (!EnsureCollectionView())
                return -1;
            else if (!this.ActionIsAllowedForItem(value))
                return -1;
            else
                return this.CollectionView.GroupIndexOf(value);
        }

        /// <summary>
        /// Unlike Add, this does not move currency to the first item afterwards.
        /// </summary>
        public void Insert(int index, object value)
        {
            EnsureIsUsingInternalView();
            this.InternalView.Insert(index, value);
        }

        /// <summary>
        /// Fixed size and read-only are both tied to items-source mode, matching the mutators that
        /// throw in that mode.
        /// </summary>
        bool IList.IsFixedSize
        {
            get { return this.IsUsingItemsSource; }
        }

        bool IList.IsReadOnly
        {
            get { return this.IsUsingItemsSource; }
        }

        /// <summary>
        /// The getter throws only when no view can be obtained. Out-of-range indexes and a view
        /// that is still loading return null instead: index 5 on a three-item view yields null.
        /// </summary>
        public object this[int index]
        {
            get
            {
                if (!EnsureCollectionView())
                    throw new InvalidOperationException("No collection");
                else if (IsLoading)
                    return null;
                else if (index >= 0 && index < CollectionView.Count)
                    return this.CollectionView.GetItemAt(index);
                else
                    return null;
            }
            // Goes through the same gate as Add, so it throws in items-source mode and while
            // refresh is deferred.
            set
            {
                EnsureIsUsingInternalView();
                this.InternalView[index] = value;
            }
        }


        /// <summary>
        /// Copies the flattened enumeration (group leaves when grouped), not the raw source. The
        /// index advances once per item, so the array needs room for every enumerated item from
        /// index on, or SetValue throws.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            foreach (object item in this)
                array.SetValue(item, index++);
        }


        /// <summary>
        /// While notifications are suspended, the cached value is returned, so readers keep seeing
        /// the count from before the pending add until it is committed. Otherwise the view's count
        /// is read and cached, and 0 is cached when no view exists.
        /// </summary>
        public int Count
        {
            get
            {
                if (NotificationsSuspended)
                    return count;
                else if (EnsureCollectionView())
                {
                    count = CollectionView.Count; 
                    return count;
                }
                else
                {
                    count = 0; 
                    return count;
                }            }
        }

        bool ICollection.IsSynchronized
        {
            get { return false; }
        }

        /// <summary>
        /// In items-source mode the view's sync root is used. Otherwise the inner view is created
        /// and adopted first, which throws if refresh is deferred.
        /// </summary>
        object ICollection.SyncRoot
        {
            get
            {
                if (IsUsingItemsSource)
                    return CollectionView.GetSyncRoot();
                else
                {
                    EnsureIsUsingInternalView();
                    return this.InternalView.SyncRoot;
                }
            }
        }


        /// <summary>
        /// With no view an empty enumerator is returned, so foreach over an unpopulated instance
        /// yields nothing instead of throwing.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            if (!EnsureCollectionView())
                return EmptyEnumerator.Instance;
            else
                return GetFlatEnumerator();
        }

        /// <summary>
        /// When grouped, the items under the groups are enumerated through Leaves instead of the
        /// group objects, so callers iterating this list get data items in group order.
        /// </summary>
        private IEnumerator GetFlatEnumerator()
        {
            if (CollectionView.IsGrouped)
                return CollectionView.Groups.Cast<IGroup>().Leaves().GetEnumerator();
            else
                return ((IEnumerable)CollectionView).GetEnumerator();
        }

        #region IQueryableCollectionView Members

        /// <summary>
        /// Null when no view can be obtained.
        /// </summary>
        internal Type ElementType
        {
            get
            {
                if (this.EnsureCollectionView())
                    return this.CollectionView.ElementType;
                else
                    return null;
            }
        }

        /// <summary>
        /// Kept locally so the value is known even before a view exists. The setter also pushes it
        /// to the view when one exists or the inner view can be adopted.
        /// </summary>
        private Type itemType;
        public System.Type ItemType
        {
            get { return this.itemType; }
            set
            {
                this.itemType = value;
                if (this.EnsureCollectionView())
                    this.CollectionView.ItemType = value;
            }
        }

        /// <summary>
        /// View owned by this object for inner-view mode. EnsureInternalView creates it on demand,
        /// and ClearItemsSource reuses it.
        /// </summary>
        internal InnerCollectionView InternalView
        {
            get;
            private set;
        }

        /// <summary>
        /// Does not try to adopt the inner view, so it stays null until some other member has set
        /// CollectionView.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<ItemPropertyInfo> ItemProperties
        {
            get
            {
                if (CollectionView != null)
                    return this.CollectionView.ItemProperties;
                else
                    return null;
            }
        }

        public event EventHandler<NotifyGroupCollectionChangedEventArgs> GroupCollectionChanged;
        internal void OnGroupCollectionChanged(NotifyGroupCollectionChangedEventArgs args)
        {
            if (GroupCollectionChanged != null)
                GroupCollectionChanged(this, args);
        }

        /// <summary>
        /// Re-raises group-collection changes of the current view with this object as sender.
        /// </summary>
        private void OnCollectionViewGroupCollectionChanged(object sender, NotifyGroupCollectionChangedEventArgs e)
        {
            this.OnGroupCollectionChanged(e);
        }

        /// <summary>
        /// On a Reset in TwoWay mode, the local descriptors are mirrored from the view before the
        /// event is forwarded, so handlers see matching descriptor state. Count is then announced
        /// only when it differs from the last announced value: with oldCount 3, an add giving 4
        /// raises Count, and a later replace that keeps 4 does not.
        /// </summary>
        private void OnCollectionViewCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            if (e.Action == NotifyCollectionChangedAction.Reset
                && this.DescriptorsSynchronizationMode == SynchronizationMode.TwoWay)
                this.EnsureDescriptorsAreSynchronized();

            this.OnCollectionChanged(e);

            int newCount = Count;
            if (newCount != oldCount)
            {
                OnPropertyChanged("Count");
                oldCount = newCount;
            }

        }

        public event NotifyCollectionChangedEventHandler CollectionChanged;
        /// <summary>
        /// Drops events completely while suspended; the commit path raises its own Add afterwards.
        /// When not grouped and a translator with a provider is set, the arguments are rewritten by
        /// it before handlers see them.
        /// </summary>
        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (NotificationsSuspended)
                return;

            if (!IsGrouped && Translator != null && Translator.Provider != null)
                e = Translator.TranslateArgs(e);

            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Assigned at the end of SetItemsSource when the source implements
        /// INotifyCollectionStateProvider.
        /// </summary>
        internal CollectionChangeTranslator Translator
        {
            get { return this.translator; }
            set { this.translator = value; }
        }

        private CollectionChangeTranslator translator;

        /// <summary>
        /// Runs with the managers suspended, so mirroring does not travel back to the view. A
        /// collection is mirrored only when its count differs from the view's and the managers do
        /// not ignore it. For example, two local and two view sort descriptors are left alone even
        /// if they differ. The filter logical operator is always copied.
        /// </summary>
        private void EnsureDescriptorsAreSynchronized()
        {
            using (this.collectionManagers.Suspend())
            {
                if (this.FilterDescriptors.Count != this.CollectionView.FilterDescriptors.Count
                    && !this.collectionManagers.IgnoredCollections.Contains(this.FilterDescriptors))
                    CollectionHelper.Mirror(this.FilterDescriptors, this.CollectionView.FilterDescriptors);
                this.FilterDescriptors.LogicalOperator = this.CollectionView.FilterDescriptors.LogicalOperator;

                if (this.GroupDescriptors.Count != this.CollectionView.GroupDescriptors.Count
                    && !this.collectionManagers.IgnoredCollections.Contains(this.GroupDescriptors))
                    CollectionHelper.Mirror(this.GroupDescriptors, this.CollectionView.GroupDescriptors, new GroupDescriptorEqualityComparer());

                if (this.SortDescriptors.Count != this.CollectionView.SortDescriptors.Count
                    && !this.collectionManagers.IgnoredCollections.Contains(this.SortDescriptors))
                    CollectionHelper.Mirror(this.SortDescriptors, this.CollectionView.SortDescriptors, new SortDescriptorEqualityComparer());
            }
        }

        /// <summary>
        /// True between SetItemsSource and ClearItemsSource; it selects which of the two modes the
        /// mutators and disposal logic follow.
        /// </summary>
        internal bool IsUsingItemsSource { get; private set; }

        /// <summary>
        /// With no view, grouping is inferred from the local group descriptors alone.
        /// </summary>
        internal bool IsGrouped { get { return EnsureCollectionView() ? CollectionView.IsGrouped : GroupDescriptors.Count > 0; } }

        /// <summary>
        /// Stored locally so CreateAndSetCollectionView can apply it to each new view; an existing
        /// view is updated only on an actual change.
        /// </summary>
        internal bool IsAsynchronous
        {
            get { return this.isAsynchronous; }
            set
            {
                if (this.isAsynchronous != value)
                {
                    this.isAsynchronous = value;
                    if (this.CollectionView != null)
                        this.CollectionView.IsAsynchronous = value;
                }
            }
        }
        private bool isAsynchronous;

        /// <summary>
        /// The overloads default type to null and defaultFirst to true; both are passed on to a
        /// newly built QueryableCollectionView.
        /// </summary>
        internal void SetItemsSource(IEnumerable source)
        {
            this.SetItemsSource(source, null);
        }

        internal void SetItemsSource(IEnumerable source, Type type)
        {
            this.SetItemsSource(source, type, true);
        }

        internal void SetItemsSource(IEnumerable source, Type type, bool defaultFirst)
        {
            // Resuming first ensures that a suspended add or edit from the old source does not
            // leave events blocked and Count frozen for the new one.
            this.ResumeNotifications();

            // Every listener on the old source and the old view is detached before anything is
            // replaced, so no handler runs against half-switched state.
            this.UnsubscribeFromSourcePagedCollectionViewPageChanging();
            this.UnsubscribeFromSourcePagedCollectionViewPageChanged();
            this.UnsubscribeFromSourceCollectionViewCurrentChanging();
            this.UnsubscribeFromSourceCollectionViewCurrentChanged();
            this.UnsubscribeFromSourceCollectionPropertyChanged();
            this.UnsubscribeFromCollectionViewCollectionChanged();
            this.UnsubscribeFromCollectionViewGroupCollectionChanged();
            this.UnsubscribeFromCollectionViewCurrentChanging();
            this.UnsubscribeFromCollectionViewCurrentChanged();
            this.UnsubscribeFromCollectionViewPropertyChanged();
            
            // Removes every tracked manager, including the descriptor/description converters,
            // which are registered again below only for sources that are not a
            // QueryableCollectionView.
            this.collectionManagers.Clear();

            // Switching from inner-view mode needs an empty inner view and throws otherwise. Once
            // an items source is in use, the check is skipped, so one source can replace another.
            this.CheckInternalViewIsNotUsed();
            this.IsUsingItemsSource = true;
            // The current view is disposed unless the old source was that same view or was a
            // QueryableCollectionView passed in from outside.
            if (!object.ReferenceEquals(this.SourceCollection, this.CollectionView) && this.CollectionView != null && !(this.SourceCollection is QueryableCollectionView))
                this.CollectionView.Dispose();
            this.SourceCollection = source;
            // A QueryableCollectionView source is used as the view itself, so no converters
            // between descriptors and descriptions are registered for it.
            if (!(source is QueryableCollectionView))
                this.BindDescriptorsToDescriptions();
            // Assigning CollectionView runs the setter, which rebinds descriptors, equalizes or
            // clears them, and resubscribes to the view.
            CreateAndSetCollectionView(source, type, defaultFirst);

            // A queryable source has its descriptor collections tracked against the local ones. A
            // foreign ICollectionView has its sort and group descriptions tracked against the
            // local descriptions. Any other source binds the local descriptors to the view built
            // over it.
            IQueryableCollectionView query_source = source as IQueryableCollectionView;
            if (query_source != null)
            {
                 this.BindCompositeFilterDescriptorCollections(this.FilterDescriptors, query_source.FilterDescriptors, true);
                this.BindCollections(this.GroupDescriptors, query_source.GroupDescriptors, new GroupDescriptorEqualityComparer(), true);
                this.BindCollections(this.SortDescriptors, query_source.SortDescriptors, new SortDescriptorEqualityComparer(), true);
            }
            else if (source is ICollectionView)
            {
                 // The left side of the sort binding is gated only by mode. The right side also
                 // needs the source to be sortable when the change happens, so a source view with
                 // CanSort false never receives the local sort descriptions.
                 this.BindCollections(this.SortDescriptions, this.SourceCollectionView.SortDescriptions, new SortDescriptionEqualityComparer(), c => true, c => this.SourceCollectionView != null ? this.SourceCollectionView.CanSort : false, true);
                // GroupDescriptions is null-checked because a source view may expose none; in that
                // case grouping is simply not bound.
                if (this.SourceCollectionView.GroupDescriptions != null)
                    this.BindCollections(this.GroupDescriptions, this.SourceCollectionView.GroupDescriptions, new PropertyGroupDescriptionEqualityComparer(), true);

                // Sorting is left to whichever side can do it. A source view with CanSort true
                // gets CollectionView.CanSort false; one with CanSort false makes the wrapping
                // view sort.
                this.CollectionView.CanSort = !this.SourceCollectionView.CanSort;
            }
            else
                BindToInnerView();
           
            // Each subscription is skipped when the source does not implement the related
            // interface, so a plain list gets none of these five listeners.
            this.SubscribeToSourceCollectionViewCurrentChanging();
            this.SubscribeToSourceCollectionViewCurrentChanged();
            this.SubscribeToSourcePagedCollectionViewPageChanging();
            this.SubscribeToSourcePagedCollectionViewPageChanged();
            this.SubscribeToSourceCollectionPropertyChanged();

            // Listeners are told of the new content only after all bindings and subscriptions
            // exist.
            this.RaiseChangeEvents();
            var collectionStateProvider = source as INotifyCollectionStateProvider;
            if (collectionStateProvider != null)
                this.Translator = new CollectionChangeTranslator(collectionStateProvider);
        }

        /// <summary>
        /// Announces a full change: a Reset, then the four currency properties, then a
        /// non-cancelable CurrentChanging and a CurrentChanged. The Reset is dropped while
        /// notifications are suspended, and the currency events while refresh is deferred.
        /// </summary>
        private void RaiseChangeEvents()
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

            this.OnPropertyChanged("IsCurrentBeforeFirst");
            this.OnPropertyChanged("IsCurrentAfterLast");
            this.OnPropertyChanged("CurrentPosition");
            this.OnPropertyChanged("CurrentItem");

            this.OnCurrentChanging(new CurrentChangingEventArgs(false));
            this.OnCurrentChanged(EventArgs.Empty);
        }


        /// <summary>
        /// Sync-mode gating applies only when the source is itself the view. For a view built over
        /// a plain list, respectSyncMode is false and no predicates are assigned, so the managers'
        /// own defaults apply whatever DescriptorsSynchronizationMode says.
        /// </summary>
        private void BindToInnerView()
        {
            bool respectSyncMode = object.ReferenceEquals(this.SourceCollection, this.CollectionView);
            this.BindCompositeFilterDescriptorCollections(this.FilterDescriptors, this.CollectionView.FilterDescriptors, respectSyncMode);
            this.BindCollections(this.GroupDescriptors, this.CollectionView.GroupDescriptors, new GroupDescriptorEqualityComparer(), respectSyncMode);
            this.BindCollections(this.SortDescriptors, this.CollectionView.SortDescriptors, new SortDescriptorEqualityComparer(), respectSyncMode);
        }

        /// <summary>
        /// Pairs SortDescriptors with SortDescriptions and GroupDescriptors with GroupDescriptions.
        /// Each pair gets a conversion function for both directions and an equality comparer for
        /// each side.
        /// </summary>
        private void BindDescriptorsToDescriptions()
        {
            this.collectionManagers.Add(
                ConvertingObservableCollectionManager.Track(
                    this.SortDescriptors, this.SortDescriptions,
                    ConvertSortDescriptorToSortDescription, d => ((SortDescription)d).AsSortDescriptor(),
                    new SortDescriptorEqualityComparer(), new SortDescriptionEqualityComparer()));

            this.collectionManagers.Add(
                ConvertingObservableCollectionManager.Track(
                    this.GroupDescriptors, this.GroupDescriptions,
                    d => ((IGroupDescriptor)d).AsGroupDescription(), d => ((GroupDescription)d).AsGroupDescriptor(),
                    new GroupDescriptorEqualityComparer(), new PropertyGroupDescriptionEqualityComparer()));
        }

        /// <summary>
        /// Returns null for objects that are not ISortDescriptor and for descriptors whose
        /// AsSortDescription has no value. Otherwise the nullable result is boxed as a plain
        /// SortDescription.
        /// </summary>
        private object ConvertSortDescriptorToSortDescription(object descriptor)
        {
            var sortDescriptor = descriptor as ISortDescriptor;
            if (sortDescriptor != null)
            {
                var sortDescription = sortDescriptor.AsSortDescription();
                if (sortDescription.HasValue)
                    return sortDescription;
            }
            return null;
        }

        /// <summary>
        /// With respectSyncMode, the left predicate requires TwoWay and the right one requires any
        /// mode other than None. Both read the mode at each change, so a later mode change applies
        /// without rebinding.
        /// </summary>
        private void BindCompositeFilterDescriptorCollections(CompositeFilterDescriptorCollection localCollection, CompositeFilterDescriptorCollection foreignCollection, bool respectSyncMode)
        {
            var trackedManager = CompositeFilterDescriptorCollectionManager.Track(localCollection, foreignCollection);

            if (respectSyncMode)
            {
                trackedManager.LeftSyncPredicate = args => this.DescriptorsSynchronizationMode == SynchronizationMode.TwoWay;
                trackedManager.RightSyncPredicate = args => this.DescriptorsSynchronizationMode != SynchronizationMode.None;
            }

            this.collectionManagers.Add(trackedManager);
        }

        /// <summary>
        /// Same gating as the filter overload, for any pair of observable collections matched by
        /// the given comparer.
        /// </summary>
        private void BindCollections(INotifyCollectionChanged localCollection, INotifyCollectionChanged foreignCollection, IEqualityComparer comparer, bool respectSyncMode)
        {
            var trackedManager = ObservableCollectionManager.Track(localCollection, foreignCollection, comparer);

            if (respectSyncMode)
            {
                trackedManager.LeftSyncPredicate = args => this.DescriptorsSynchronizationMode == SynchronizationMode.TwoWay;
                trackedManager.RightSyncPredicate = args => this.DescriptorsSynchronizationMode != SynchronizationMode.None;
            }

            this.collectionManagers.Add(trackedManager);
        }

        /// <summary>
        /// With respectSyncMode, the mode check and the caller's predicates are combined with AND.
        /// Without it, the caller's predicates are used alone. In a mode that is neither None nor
        /// TwoWay, the left side never syncs, and the right side syncs whenever rightPredicate
        /// passes.
        /// </summary>
        private void BindCollections(INotifyCollectionChanged localCollection, INotifyCollectionChanged foreignCollection, IEqualityComparer comparer, Func<NotifyCollectionChangedEventArgs, bool> leftPredicate, Func<NotifyCollectionChangedEventArgs, bool> rightPredicate, bool respectSyncMode)
        {
            var trackedManager = ObservableCollectionManager.Track(localCollection, foreignCollection, comparer);

            if (respectSyncMode)
            {
                trackedManager.LeftSyncPredicate = args => this.DescriptorsSynchronizationMode == SynchronizationMode.TwoWay && leftPredicate(args);
                trackedManager.RightSyncPredicate = args => this.DescriptorsSynchronizationMode != SynchronizationMode.None && rightPredicate(args);
            }
            else
            {
                trackedManager.LeftSyncPredicate = leftPredicate;
                trackedManager.RightSyncPredicate = rightPredicate;
            }

            this.collectionManagers.Add(trackedManager);
        }

        /// <summary>
        /// Holds every tracked manager. Suspend is wrapped around internal mirroring and removal so
        /// those writes are not passed on to the paired collection.
        /// </summary>
        private ObservableCollectionManagerCollection collectionManagers;
        private QueryableCollectionView collectionView;

        /// <summary>
        /// Assigning the same instance again does nothing, so the teardown and rebinding below run
        /// only when the view actually changes.
        /// </summary>
        internal QueryableCollectionView CollectionView
        {
            get { return this.collectionView; }
            private set
            {
                if (!object.ReferenceEquals(this.collectionView, value))
                {
                    // Listeners are removed, and the local descriptors are taken out of the old
                    // view, while the field still points at it, because these steps act on
                    // whatever CollectionView currently holds.
                    this.UnsubscribeFromCollectionViewCollectionChanged();
                    this.UnsubscribeFromCollectionViewGroupCollectionChanged();
                    this.UnsubscribeFromCollectionViewCurrentChanging();
                    this.UnsubscribeFromCollectionViewCurrentChanged();
                    this.UnsubscribeFromCollectionViewPropertyChanged();
                    this.RemoveDescriptorsFromCollectionView();

                    QueryableCollectionView oldCollectionView = this.collectionView;
                    this.collectionView = value;

                    // A nonzero page size carries over, taken from the old view or, when there was
                    // none, from the inner view. It is written through PagedCollectionView, which
                    // prefers a paged source over the new view. For example, an old PageSize of 20
                    // gives the new target 20, while 0 is not copied.
                    QueryableCollectionView pageSizeSource = oldCollectionView ?? this.InternalView;
                    if (pageSizeSource != null && pageSizeSource.PageSize != 0)
                        this.PagedCollectionView.PageSize = pageSizeSource.PageSize;

                    this.BindToInnerView();

                    // With compatible element types, or no old view, the local descriptors and
                    // descriptions are pushed onto the new view. Otherwise they are cleared, since
                    // they were built against the old element type.
                    if (ElementTypesAreCompatible(this.collectionView, oldCollectionView))
                    {
                        this.EqualizeDescriptors();
                        this.EqualizeDescriptions();
                    }
                    else
                    {
                        this.ClearLocalDescriptors();
                        this.ClearLocalDescriptions();
                    }

                    // The filter combination operator is not part of the descriptor equalizing, so
                    // it is copied to the new view here.
                    this.collectionView.FilterDescriptors.LogicalOperator = this.FilterDescriptors.LogicalOperator;

                    if (ItemPropertiesAreDifferent(this.collectionView, oldCollectionView))
                        this.RaisePropertyChanged(new PropertyChangedEventArgs("ItemProperties"));

                    this.SubscribeToCollectionViewCollectionChanged();
                    this.SubscribeToCollectionViewGroupCollectionChanged();
                    this.SubscribeToCollectionViewCurrentChanging();
                    this.SubscribeToCollectionViewCurrentChanged();
                    this.SubscribeToCollectionViewPropertyChanged();

                    // A currency sync that was requested while refresh was deferred is carried out
                    // here, once the new view is subscribed and refresh is no longer deferred.
                    if (this.NeedRefreshCurrentItem && !this.IsRefreshDeferred)
                    {
                        this.NeedRefreshCurrentItem = false;
                        this.UpdateCurrentItemFromSourceCollection();
                    }

                    // CollectionView and every paged-view property are announced, since all of
                    // them may now read from a different object.
                    this.RaiseCollectionViewPropertyChanged();
                    foreach (string propertyName in PropertyChangedEventArgsExtensions.PagedCollectionViewPropertyNames)
                        this.RaisePropertyChanged(new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// The sync predicates read this value at each change, so a new mode applies at once to
        /// every manager bound with respectSyncMode. PropertyChanged is raised only when the value
        /// actually changes.
        /// </summary>
        public SynchronizationMode DescriptorsSynchronizationMode
        {
            get { return this.descriptorSynchronizationMode; }
            set
            {
                if (value != this.descriptorSynchronizationMode)
                {
                    this.descriptorSynchronizationMode = value;
                    this.OnPropertyChanged("DescriptorsSynchronizationMode");
                }
            }
        }
        private SynchronizationMode descriptorSynchronizationMode;

        /// <summary>
        /// Does nothing unless an items source is in use. It detaches all listeners and disposes
        /// the view under the same rule as SetItemsSource. It then falls back to the inner view,
        /// which the CollectionView setter rebinds, and raises a Reset.
        /// </summary>
        internal void ClearItemsSource()
        {
            if (this.IsUsingItemsSource)
            {
                this.UnsubscribeFromSourcePagedCollectionViewPageChanging();
                this.UnsubscribeFromSourcePagedCollectionViewPageChanged();
                this.UnsubscribeFromSourceCollectionViewCurrentChanging();
                this.UnsubscribeFromSourceCollectionViewCurrentChanged();
                this.UnsubscribeFromSourceCollectionPropertyChanged();
                this.UnsubscribeFromCollectionViewCollectionChanged();
                this.UnsubscribeFromCollectionViewGroupCollectionChanged();
                this.UnsubscribeFromCollectionViewCurrentChanging();
                this.UnsubscribeFromCollectionViewCurrentChanged();
                this.UnsubscribeFromCollectionViewPropertyChanged();

                if (!object.ReferenceEquals(this.SourceCollection, this.CollectionView) && this.CollectionView != null && !(this.SourceCollection is QueryableCollectionView))
                    this.CollectionView.Dispose();
                // SourceCollection becomes null here, not an empty sequence as in the constructor;
                // the members reading it use as or is, which both accept null.
                this.SourceCollection = null;

                this.IsUsingItemsSource = false;

                this.EnsureInternalView();
                this.CollectionView = this.InternalView;
                this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            }
        }

        /// <summary>
        /// In inner-view mode, an inner view whose TotalItemCount is above zero blocks switching to
        /// an items source.
        /// </summary>
        private void CheckInternalViewIsNotUsed()
        {
            if (!this.IsUsingItemsSource
                && this.InternalView != null
                && this.InternalView.TotalItemCount > 0)
            {
                throw new InvalidOperationException("Items collection must be empty before using ItemsSource.");
            }
        }

        /// <summary>
        /// A QueryableCollectionView source becomes the view itself; any other source is wrapped in
        /// a new view built with the given type and defaultFirst. The asynchronous flags are
        /// applied after the assignment, so the setter's rebinding runs first.
        /// </summary>
        private void CreateAndSetCollectionView(IEnumerable source, Type type, bool DefaultFirst)
        {
            this.CollectionView = source as QueryableCollectionView ?? new QueryableCollectionView(source, type, DefaultFirst);
            if (this.CollectionView != null)
            {
                this.CollectionView.IsAsynchronous = this.IsAsynchronous;
                this.CollectionView.CanExecuteAsyncOperation = this.IsAsynchronous;
            }
        }

        /// <summary>
        /// True only in inner-view mode, once the inner view exists and no view has been assigned
        /// yet.
        /// </summary>
        private bool ShouldUseInternalView { get { return this.CollectionView == null && !this.IsUsingItemsSource && this.InternalView != null; } }

        /// <summary>
        /// Gate for the list mutators. It throws in items-source mode, creates and adopts the inner
        /// view, and throws while refresh is deferred, so mutations inside a DeferRefresh block
        /// fail.
        /// </summary>
        internal void EnsureIsUsingInternalView()
        {
            if (this.IsUsingItemsSource)
                throw new InvalidOperationException("Operation is not valid while ItemsSource is in use. Access and modify elements with ItemsControl.ItemsSource instead.");

            this.EnsureInternalView();
            this.EnsureCollectionView();
            this.VerifyRefreshNotDeferred();
        }

        /// <summary>
        /// Returns whether a view is available, adopting the inner view as a side effect when that
        /// applies. It never creates the inner view, so before any Add or source it returns false,
        /// which callers treat as an empty collection.
        /// </summary>
        private bool EnsureCollectionView()
        {
            if (this.ShouldUseInternalView)
                this.CollectionView = InternalView;
            return this.CollectionView != null;
        }

        private void EnsureInternalView()
        {
            if (this.InternalView == null)
                this.InternalView = new InnerCollectionView();
        }


        /// <summary>
        /// True only for a foreign ICollectionView. A QueryableCollectionView is excluded because
        /// it already serves as this object's own view.
        /// </summary>
        internal static bool ShouldWorkDirectlyWithSource(object itemsSource)
        {
            return itemsSource != null && itemsSource is ICollectionView && !(itemsSource is QueryableCollectionView);
        }

        /// <summary>
        /// Both helpers return null for sources without the interface, including a null
        /// SourceCollection.
        /// </summary>
        private ICollectionView SourceCollectionView { get { return this.SourceCollection as ICollectionView; } }
        private IPagedCollectionView SourcePagedCollectionView { get { return this.SourceCollection as IPagedCollectionView; } }

        /// <summary>
        /// Created on first access so the descriptors can be filled before any view exists; the
        /// CollectionView setter then pushes them onto the view.
        /// </summary>
        public CompositeFilterDescriptorCollection FilterDescriptors
        {
            get
            {
                if (this.filterDescriptors == null)
                {
                    this.filterDescriptors = new CompositeFilterDescriptorCollection();
                }
                return this.filterDescriptors;
            }
        }
        private CompositeFilterDescriptorCollection filterDescriptors;

        /// <summary>
        /// Makes the view's filter descriptors match the local ones; used when a compatible view
        /// replaces another.
        /// </summary>
        private void EqualizeFilterDescriptors()
        {
            if (CollectionView != null)
                CollectionHelper.Equalize(this.FilterDescriptors, this.CollectionView.FilterDescriptors);
        }

        /// <summary>
        /// The changing and item-changed handlers are attached once, when the collection is first
        /// created.
        /// </summary>
        public SortDescriptorCollection SortDescriptors
        {
            get
            {
                if (this.sortDescriptors == null)
                {
                    this.sortDescriptors = new SortDescriptorCollection();
                    this.sortDescriptors.CollectionChanging += OnSortDescriptorsCollectionChanging;
                    this.sortDescriptors.ItemChanged += sortDescriptors_ItemChanged;
                }
                return this.sortDescriptors;
            }
        }
        private SortDescriptorCollection sortDescriptors;

        /// <summary>
        /// Applies only to a BindingListCollectionView source. Adding a sort descriptor while one
        /// already exists is canceled unless the underlying IBindingListView supports advanced
        /// sorting. With one sort present and SupportsAdvancedSorting false, a second Add is
        /// canceled; the first Add always passes.
        /// </summary>
        private void OnSortDescriptorsCollectionChanging(object sender, CollectionChangingEventArgs e)
        {
            BindingListCollectionView list = this.SourceCollection as BindingListCollectionView;
            if (list != null)
            {
                IBindingListView sourceCollection = list.SourceCollection as IBindingListView;
                bool supportsAdvancedSorting = false;
                if (sourceCollection != null)
                    supportsAdvancedSorting = sourceCollection.SupportsAdvancedSorting;
                if (e.Action == CollectionChangeAction.Add && ((ICollection)sender).Count > 0 && !supportsAdvancedSorting)
                    e.Cancel = true;
            }
        }

        /// <summary>
        /// A change inside a contained descriptor, rather than to the collection's membership, is
        /// turned into a Reset of the whole collection so anything watching the collection hears of
        /// it.
        /// </summary>
        private void sortDescriptors_ItemChanged(object sender, ItemChangedEventArgs<ISortDescriptor> e)
        {
                this.SortDescriptors.Reset();
        }

        private void EqualizeSortDescriptors()
        {
                if (CollectionView != null)
                    CollectionHelper.Equalize(this.SortDescriptors, this.CollectionView.SortDescriptors);
        }

        /// <summary>
        /// The view's own SortDescriptions handler is detached during the bulk equalize and
        /// attached again afterwards. A foreign source view is also updated when it can sort and is
        /// a different object from the view.
        /// </summary>
        private void EqualizeSortDescriptions()
        {
                if (CollectionView != null)
                {
                    CollectionView.UnsubscribeFromSortDescriptionsChanged();
                    CollectionHelper.Equalize(this.SortDescriptions, this.CollectionView.SortDescriptions);
                    CollectionView.SubscribeToSortDescriptionsChanged();
                }
                if (this.SourceCollectionView != null
                    && this.SourceCollectionView.CanSort
                    && !this.SourceAndCollectionViewAreSameObject)
                    CollectionHelper.Equalize(this.SortDescriptions, this.SourceCollectionView.SortDescriptions);
        }

        /// <summary>
        /// Reference comparison; true when the source view is also the view, and then it is not
        /// equalized a second time.
        /// </summary>
        private bool SourceAndCollectionViewAreSameObject { get { return object.ReferenceEquals(this.SourceCollectionView, this.CollectionView); } }
        public GroupDescriptorCollection GroupDescriptors
        {
            get
            {
                if (this.groupDescriptors == null)
                {
                    this.groupDescriptors = new GroupDescriptorCollection();
                }
                return this.groupDescriptors;
            }
        }
        private GroupDescriptorCollection groupDescriptors;

        /// <summary>
        /// Uses the group descriptor comparer so equal grouping definitions are not removed and
        /// added again.
        /// </summary>
        private void EqualizeGroupDescriptors()
        {
                if (CollectionView != null)
                    CollectionHelper.Equalize(this.GroupDescriptors, this.CollectionView.GroupDescriptors, new GroupDescriptorEqualityComparer());
        }

        /// <summary>
        /// Same pattern as for sort descriptions. The source's PropertyChanged listener is also
        /// detached while the source view's groups are equalized, so property changes the source
        /// raises meanwhile are not re-raised here.
        /// </summary>
        private void EqualizeGroupDescriptions()
        {
                if (this.CollectionView != null)
                {
                    this.CollectionView.UnsubscribeFromGroupDescriptionsChanged();
                    CollectionHelper.Equalize(this.GroupDescriptions, this.CollectionView.GroupDescriptions, new PropertyGroupDescriptionEqualityComparer());
                    CollectionView.SubscribeToGroupDescriptionsChanged();
                }
                if (this.SourceCollectionView != null
                    && this.SourceCollectionView.CanGroup
                    && !this.SourceAndCollectionViewAreSameObject)
                {
                    this.UnsubscribeFromSourceCollectionPropertyChanged();
                    CollectionHelper.Equalize(this.GroupDescriptions, this.SourceCollectionView.GroupDescriptions);
                    this.SubscribeToSourceCollectionPropertyChanged();
                }
        }

        /// <summary>
        /// False when no view is assigned; this getter does not adopt the inner view.
        /// </summary>
        internal bool IsLoading { get { return this.CollectionView != null && this.CollectionView.IsLoading; } }

        /// <summary>
        /// Editing goes to the source when it is an IEditableCollectionView, otherwise to the view,
        /// otherwise to the inner view created on demand. The getter therefore never returns null,
        /// and may create the inner view as a side effect.
        /// </summary>
        internal IEditableCollectionView EditableCollectionView
        {
            get
            {
                IEditableCollectionView editableView = (this.SourceCollection as IEditableCollectionView) ?? this.CollectionView;
                if (editableView == null)
                {
                    EnsureInternalView();
                    editableView = this.InternalView;
                }
                return editableView;
            }
        }

        /// <summary>
        /// Same choice as EditableCollectionView, for the AddNewItem interface.
        /// </summary>
        internal IEditableCollectionViewAddNewItem EditableCollectionViewAddNewItem
        {
            get
            {
                IEditableCollectionViewAddNewItem editableView = (this.SourceCollection as IEditableCollectionViewAddNewItem) ?? this.CollectionView;
                if (editableView == null)
                {
                    EnsureInternalView();
                    editableView = this.InternalView;
                }
                return editableView;
            }
        }

        #region AddNewItem

        /// <summary>
        /// Returns null instead of throwing when the target cannot add items.
        /// </summary>
        public virtual object AddNewItem(object newItem)
        {
            return this.EditableCollectionViewAddNewItem.CanAddNewItem ? this.EditableCollectionViewAddNewItem.AddNewItem(newItem) : null;
        }

        /// <summary>
        /// Returns whether the add was attempted. Group bookkeeping runs only when the editing
        /// target is another DataItemCollection: the new item is passed to the root group of this
        /// view and the total count is updated, using 0 as the index in the Add arguments.
        /// </summary>
        internal bool AddNew(object newItem)
        {
            if (this.EditableCollectionViewAddNewItem.CanAddNewItem)
            {
                this.EditableCollectionViewAddNewItem.AddNewItem(newItem);
                if (this.IsGrouped && this.EditableCollectionViewAddNewItem is DataItemCollection)
                {
                    this.CollectionView.RootQCVGGroup.ProcessOnItemAction(newItem, ItemAction.Add);
                    this.CollectionView.UpdateTotalItemCount(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItem, 0));
                }
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Like the object overload, but the item created by the target is read back through
        /// CurrentAddItem for the group update. Returns that item, or null when adding is not
        /// possible.
        /// </summary>
        public object AddNew()
        {
            if (this.EditableCollectionView.CanAddNew)
            {
                object add = this.EditableCollectionView.AddNew();
                if (this.IsGrouped && this.EditableCollectionView is DataItemCollection)
                {
                    this.CollectionView.RootQCVGGroup.ProcessOnItemAction(this.CurrentAddItem, ItemAction.Add);
                    this.CollectionView.UpdateTotalItemCount(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, this.CurrentAddItem, 0));
                }
                return add;
            }
            else
                return null;
        }

        public bool CanAddNew
        {
            get { return this.EditableCollectionView.CanAddNew; }
        }

        public bool CanAddNewItem
        {
            get { return this.EditableCollectionViewAddNewItem.CanAddNewItem; }
        }

        #endregion

        #region CanCancelEdit, CancelEdit
        
        public bool CanCancelEdit
        {
            get { return this.EditableCollectionView.CanCancelEdit; }
        }

        public void CancelEdit()
        {
            this.EditableCollectionView.CancelEdit();
        }
        #endregion

        #region CanRemove, Remove
        
        public bool CanRemove
        {
            get { return this.EditableCollectionView.CanRemove; }
        }

        #endregion

        #region CancelNew, CommitEdit, and CommitNew
        
        /// <summary>
        /// While suspended, the editing target is canceled if it still reports an add in progress,
        /// and an InvalidOperationException from it is swallowed. Otherwise the view itself is
        /// canceled. Notifications are resumed in both branches. Without suspension the call goes
        /// straight to the target.
        /// </summary>
        public void CancelNew()
        {
            if (this.NotificationsSuspended)
            {
                if (this.EditableCollectionView.IsAddingNew)
                {
                    try
                    {
                        this.EditableCollectionView.CancelNew();
                    }
                    catch (InvalidOperationException) { }
                }
                else
                    this.CollectionView.CancelNew(); 
                this.ResumeNotifications();
            }
            else
                this.EditableCollectionView.CancelNew();
        }

        /// <summary>
        /// While suspended, the commit also refreshes and resumes. Otherwise the edited item is
        /// captured before CommitEdit, since afterwards the target no longer reports it as the edit
        /// item.
        /// </summary>
        public void CommitEdit()
        {
            if (this.NotificationsSuspended)
                this.CommitEditAndResumeNotifications();
            else
            {
                object editedItem = this.EditableCollectionView.CurrentEditItem;
                this.EditableCollectionView.CommitEdit();
                if (this.IsGrouped && this.EditableCollectionView is DataItemCollection)
                    this.CollectionView.RootQCVGGroup.ProcessOnItemAction(editedItem, ItemAction.Edit);
            }
        }

        /// <summary>
        /// Set by SuspendNotifications. While set, OnCollectionChanged drops events, Count is
        /// frozen, the pending add item is hidden from lookups, and the view's CurrentChanged is
        /// neither synced nor forwarded.
        /// </summary>
        internal bool NotificationsSuspended { get { return this.notificationsSuspended; } private set { this.notificationsSuspended = value; } }
        private bool notificationsSuspended;

        /// <summary>
        /// The view is suspended as well when one exists, so both layers hold back events together.
        /// </summary>
        internal void SuspendNotifications()
        {
            this.NotificationsSuspended = true;
            if (this.CollectionView != null)
                this.CollectionView.SuspendNotifications();
        }

        internal void ResumeNotifications()
        {
            this.NotificationsSuspended = false;
            if (this.CollectionView != null)
                this.CollectionView.ResumeNotifications();
        }

        /// <summary>
        /// Clears only this object's flag and raises the given arguments itself; the view's own
        /// suspension is not touched here.
        /// </summary>
        internal void ResumeNotifications(NotifyCollectionChangedEventArgs args)
        {
            this.NotificationsSuspended = false;
            this.OnCollectionChanged(args);
        }

        /// <summary>
        /// Outside suspension, the captured add item is reported to the root group as an edit after
        /// CommitNew.
        /// </summary>
        public void CommitNew()
        {
            if (this.NotificationsSuspended)
                this.CommitNewAndResumeNotifications();
            else
            {
                object newItem = this.EditableCollectionView.CurrentAddItem;
                this.EditableCollectionView.CommitNew();
                if (this.IsGrouped && this.EditableCollectionView is DataItemCollection)
                    this.CollectionView.RootQCVGGroup.ProcessOnItemAction(newItem, ItemAction.Edit);
            }
        }

        /// <summary>
        /// Falls back to the view's edit item when the editing target reports none. The item is
        /// captured before committing, then handed to the refresh step so an Add can be raised for
        /// it.
        /// </summary>
        private void CommitEditAndResumeNotifications()
        {
            object editedItem = this.EditableCollectionView.CurrentEditItem;
            if (editedItem == null)
                editedItem = this.CollectionView.CurrentEditItem;
            this.EditableCollectionView.CommitEdit(); 
            if (this.IsGrouped && this.EditableCollectionView is DataItemCollection)
                this.CollectionView.RootQCVGGroup.ProcessOnItemAction(editedItem, ItemAction.Edit);
            this.RefreshCollectionViewAndResumeNotifications(editedItem);
        }

        /// <summary>
        /// Refreshes only when the editing target is not queryable: a target whose source lacks
        /// change notifications is refreshed directly, otherwise the wrapping view is. After
        /// resuming, one Add is raised straight to handlers at the item's index, without
        /// translation. An item that lands at index 4 gives Add at 4; an item not found (index -1)
        /// raises nothing.
        /// </summary>
        private void RefreshCollectionViewAndResumeNotifications(object newItem)
        {
            if (!(this.EditableCollectionView is IQueryableCollectionView))
            {
                ICollectionView icv = this.EditableCollectionView as ICollectionView;
                if (icv != null && !(icv.SourceCollection is INotifyCollectionChanged))
                    icv.Refresh();
                else
                    this.CollectionView.Refresh();
            }
            this.ResumeNotifications();
            int newIndex = this.IndexOf(newItem);
            if (newIndex >= 0 && this.CollectionChanged != null)
                this.CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, newItem, newIndex));
        }

        /// <summary>
        /// Same flow as the edit commit, using the add item and reporting it to the root group as
        /// an Add.
        /// </summary>
        private void CommitNewAndResumeNotifications()
        {
            object newItem = this.EditableCollectionView.CurrentAddItem;
            if (newItem == null)
                newItem = this.CollectionView.CurrentAddItem;
            this.EditableCollectionView.CommitNew();
            if (this.IsGrouped && this.EditableCollectionView is DataItemCollection)
                this.CollectionView.RootQCVGGroup.ProcessOnItemAction(newItem, ItemAction.Add);
            this.RefreshCollectionViewAndResumeNotifications(newItem);
        }

        #endregion

        #region CurrentAddItem, CurrentEditItem

        /// <summary>
        /// Reads the editing target, which may be the source rather than CollectionView;
        /// GetCurrentAddItem also falls back to the view.
        /// </summary>
        public object CurrentAddItem
        {
            get { return this.EditableCollectionView.CurrentAddItem; }
        }

        public object CurrentEditItem
        {
            get { return this.EditableCollectionView.CurrentEditItem; }
        }

        #endregion

        #region EditItem
        
        /// <summary>
        /// Forwarded unchanged; the group update for an edit happens only at commit time.
        /// </summary>
        public void EditItem(object item)
        {
            this.EditableCollectionView.EditItem(item);
        }

        #endregion

        #region IsAddingNew and IsEditingItem
        
        public bool IsAddingNew
        {
            get { return this.EditableCollectionView.IsAddingNew; }
        }

        public bool IsEditingItem
        {
            get { return this.EditableCollectionView.IsEditingItem; }
        }

        #endregion

        #region NewItemPlaceholderPosition
        
        /// <summary>
        /// Both getter and setter go to the editing target, which may create the inner view.
        /// </summary>
        public NewItemPlaceholderPosition NewItemPlaceholderPosition
        {
            get { return this.EditableCollectionView.NewItemPlaceholderPosition; }
            set { this.EditableCollectionView.NewItemPlaceholderPosition = value; }
        }

        #endregion

        #region Remove and RemoveAt

        /// <summary>
        /// Group bookkeeping runs after the removal, and only when the editing target is another
        /// DataItemCollection.
        /// </summary>
        public void Remove(object item)
        {
            this.EditableCollectionView.Remove(item);
            if (this.IsGrouped && this.EditableCollectionView is DataItemCollection)
            {
                this.CollectionView.RootQCVGGroup.ProcessOnItemAction(item, ItemAction.Remove);
                this.CollectionView.UpdateTotalItemCount(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, 0));
            }
        }

        /// <summary>
        /// The item is read before removal, because afterwards the index no longer refers to it. It
        /// is read only when groups need updating; an out-of-range index gives null from the
        /// indexer.
        /// </summary>
        public void RemoveAt(int index)
        {
            bool updateGroups = this.IsGrouped && this.EditableCollectionView is DataItemCollection;
            object removedItem = updateGroups ? this[index] : null;
            this.EditableCollectionView.RemoveAt(index);
            if (updateGroups)
            {
                this.CollectionView.RootQCVGGroup.ProcessOnItemAction(removedItem, ItemAction.Remove);
                this.CollectionView.UpdateTotalItemCount(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, removedItem, 0));
            }
        }

        #endregion

        #region ICollectionView Members

        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CurrentChanged;
        public event CurrentChangingEventHandler CurrentChanging;

        /// <summary>
        /// Set when a currency sync from the source arrives during a deferred refresh; the
        /// CollectionView setter consumes it.
        /// </summary>
        private bool NeedRefreshCurrentItem { get; set; }

        /// <summary>
        /// With no view obtainable, filtering and grouping report true, so callers may configure
        /// them in advance.
        /// </summary>
        public bool CanFilter { get { return EnsureCollectionView() ? CollectionView.CanFilter : true; } }
        public bool CanGroup { get { return EnsureCollectionView() ? CollectionView.CanGroup : true; } }

        /// <summary>
        /// For a foreign ICollectionView source, sorting is possible when either the source or the
        /// view can sort, matching how SetItemsSource splits sorting between them. Otherwise the
        /// view decides, and the result is true when there is none.
        /// </summary>
        public bool CanSort
        {
            get
            {
                if (DataItemCollection.ShouldWorkDirectlyWithSource(this.SourceCollectionView))
                    return this.SourceCollectionView.CanSort || (EnsureCollectionView() ? CollectionView.CanSort : true);
                else
                    return EnsureCollectionView() ? CollectionView.CanSort : true;
            }
        }

        /// <summary>
        /// Only stored and announced here; PropertyChanged fires only when a different instance is
        /// assigned.
        /// </summary>
        public virtual CultureInfo Culture
        {
            get
            {
                return culture;
            }
            set
            {
                if (culture != value)
                {
                    culture = value;
                    this.OnPropertyChanged("Culture");
                }
            }
        }
        private CultureInfo culture;

        private void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Virtual hook used by the descriptor and forwarded view properties; RaisePropertyChanged
        /// bypasses it.
        /// </summary>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        /// <summary>
        /// Nesting depth of DeferRefresh blocks; deferInnerRefresh holds the view's defer token
        /// taken at the outermost level.
        /// </summary>
        private int deferLevel;
        private IDisposable deferInnerRefresh;

        private bool IsRefreshDeferred { get { return this.deferLevel > 0; } }

        /// <summary>
        /// Currency and mutation members call this, so reading CurrentItem or CurrentPosition
        /// inside a DeferRefresh block throws.
        /// </summary>
        private void VerifyRefreshNotDeferred()
        {
            if (IsRefreshDeferred)
                throw new InvalidOperationException("Cannot change or check the contents or Current position of the QueryableCollectionView while Refresh is being deferred.");
        }

        /// <summary>
        /// Null when no view exists; throws while refresh is deferred.
        /// </summary>
        public object CurrentItem
        {
            get
            {
                if (!EnsureCollectionView())
                    return null;
                VerifyRefreshNotDeferred();
                return CollectionView.CurrentItem;
            }
        }

        public int CurrentPosition
        {
            get
            {
                if (!EnsureCollectionView())
                    return -1;
                VerifyRefreshNotDeferred();
                return CollectionView.CurrentPosition;
            }
        }

        /// <summary>
        /// Nested calls only raise the depth; only the outermost call takes the view's own defer
        /// token. With two nested calls, depth 1 takes the token and depth 2 does not. Disposing
        /// both releases the token once the depth reaches 0. If there was no view, EndDefer raises
        /// the reset events itself.
        /// </summary>
        public IDisposable DeferRefresh()
        {
            this.deferLevel++;
            if (this.deferLevel == 1 && this.CollectionView != null)
                this.deferInnerRefresh = CollectionView.DeferRefresh();
            return new DeferHelper(this);
        }

        /// <summary>
        /// Dispose clears its reference after the first call, so disposing one helper twice lowers
        /// the depth only once.
        /// </summary>
        class DeferHelper : IDisposable
        {
            DataItemCollection itemCollection;

            public DeferHelper(DataItemCollection itemCollection)
            {
                this.itemCollection = itemCollection;
            }

            public void Dispose()
            {
                if (this.itemCollection != null)
                {
                    this.itemCollection.EndDefer();
                    this.itemCollection = null;
                }
            }
        }
        
        /// <summary>
        /// Only the last release acts. If a view token was taken, disposing it lets the view raise
        /// its own events. Otherwise a Reset, CurrentChanging and CurrentChanged are raised here.
        /// </summary>
        private void EndDefer()
        {
            this.deferLevel--;
            if (this.deferLevel == 0)
            {
                if (deferInnerRefresh != null)
                {
                    this.deferInnerRefresh.Dispose();
                    this.deferInnerRefresh = null;
                }
                else
                {
                    this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                    this.OnCurrentChanging(new CurrentChangingEventArgs(false));
                    this.OnCurrentChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// The getter reads the view when one is available, otherwise the stored predicate; the
        /// setter always stores it and also applies it to an existing view.
        /// </summary>
        public Predicate<object> Filter
        {
            get { return EnsureCollectionView() ? CollectionView.Filter : filter; }
            set
            {
                this.filter = value;
                if (this.CollectionView != null)
                    this.CollectionView.Filter = value;
            }
        }
        private Predicate<object> filter;

        /// <summary>
        /// Created on first access; the converting manager from the constructor pairs it with
        /// GroupDescriptors.
        /// </summary>
        public ObservableCollection<GroupDescription> GroupDescriptions
        {
            get
            {
                if (this.groupDescriptions == null)
                {
                    this.groupDescriptions = new ObservableItemCollection<GroupDescription>();
                }
                return this.groupDescriptions;
            }
        }
        private ObservableItemCollection<GroupDescription> groupDescriptions;

        /// <summary>
        /// Null when no view is available.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyObservableCollection<object> Groups
        {
            get
            {
                return EnsureCollectionView() ? this.CollectionView.Groups : null;
            }
        }

        /// <summary>
        /// With no view, currency counts as both before first and after last, as for an empty
        /// collection.
        /// </summary>
        public bool IsCurrentAfterLast
        {
            get
            {
                if (!EnsureCollectionView())
                    return true;
                VerifyRefreshNotDeferred();
                return CollectionView.IsCurrentAfterLast;
            }
        }

        public bool IsCurrentBeforeFirst
        {
            get
            {
                if (!EnsureCollectionView())
                    return true;
                VerifyRefreshNotDeferred();
                return CollectionView.IsCurrentBeforeFirst;
            }
        }

        /// <summary>
        /// True with no view; throws while refresh is deferred.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (!EnsureCollectionView())
                    return true;
                VerifyRefreshNotDeferred();
                return CollectionView.IsEmpty;
            }
        }

        #region Navigation Operations

        /// <summary>
        /// Each navigation method returns false when no view is available and throws while refresh
        /// is deferred; otherwise the view's result is returned.
        /// </summary>
        public bool MoveCurrentTo(object item)
        {
            if (!EnsureCollectionView())
                return false;
            VerifyRefreshNotDeferred();
            return CollectionView.MoveCurrentTo(item);
        }

        public bool MoveCurrentToFirst()
        {
            if (!EnsureCollectionView())
                return false;
            VerifyRefreshNotDeferred();
            return CollectionView.MoveCurrentToFirst();
        }

        public bool MoveCurrentToLast()
        {
            if (!EnsureCollectionView())
                return false;
            VerifyRefreshNotDeferred();
            return CollectionView.MoveCurrentToLast();
        }

        public bool MoveCurrentToNext()
        {
            if (!EnsureCollectionView())
                return false;
            VerifyRefreshNotDeferred();
            return CollectionView.MoveCurrentToNext();
        }

        public bool MoveCurrentToPosition(int position)
        {
            if (!EnsureCollectionView())
                return false;
            VerifyRefreshNotDeferred();
            return CollectionView.MoveCurrentToPosition(position);
        }

        public bool MoveCurrentToPrevious()
        {
            if (!EnsureCollectionView())
                return false;
            VerifyRefreshNotDeferred();
            return CollectionView.MoveCurrentToPrevious();
        }

        /// <summary>
        /// A null current item, for example before-first after the first Add, moves currency to the
        /// first item. A null item that is actually current triggers the move as well.
        /// </summary>
        private void EnsureDefaultCurrentPosition()
        {
            if (this.CurrentItem == null)
                this.MoveCurrentToFirst();
        }

        #endregion

        /// <summary>
        /// Suppressed while refresh is deferred; EndDefer or the view's own events announce
        /// currency afterwards.
        /// </summary>
        private void OnCurrentChanging(CurrentChangingEventArgs e)
        {
            if (CurrentChanging != null && !IsRefreshDeferred)
                CurrentChanging(this, e);
        }


        private void OnCurrentChanged(EventArgs e)
        {
            if (CurrentChanged != null && !IsRefreshDeferred)
                CurrentChanged(this, e);
        }

        /// <summary>
        /// Without a view nothing happens. A view that needs a refresh is refreshed, and its events
        /// come back through the listener. Otherwise only a Reset is raised here.
        /// </summary>
        public void Refresh()
        {
            if (this.CollectionView == null)
                return;

            if (CollectionView.NeedsRefresh)
                CollectionView.Refresh();
            else
                OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// An empty sequence after construction, null after ClearItemsSource, otherwise the object
        /// given to SetItemsSource.
        /// </summary>
        public System.Collections.IEnumerable SourceCollection { get; private set; }
        
        /// <summary>
        /// Created on first access; the converting manager from the constructor pairs it with
        /// SortDescriptors.
        /// </summary>
        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                if (this.sortDescriptions == null)
                {
                    this.sortDescriptions = new SortDescriptionCollection();
                }
                return this.sortDescriptions;
            }
        }
        private SortDescriptionCollection sortDescriptions;

        #endregion

        /// <summary>
        /// Re-entrancy guard between the two currency syncs, so moving the current item on one side
        /// does not bounce back to the other.
        /// </summary>
        private bool isUpdatingCurrentItem;

        private void OnCollectionViewPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            OnPropertyChanged(args);
        }

        private void OnCollectionViewCurrentChanging(object sender, CurrentChangingEventArgs args)
        {
            OnCurrentChanging(args);
        }

        /// <summary>
        /// While suspended, the view's currency change is neither pushed to the source nor
        /// forwarded.
        /// </summary>
        private void OnCollectionViewCurrentChanged(object sender, EventArgs args)
        {
            if (!NotificationsSuspended)
            {
                UpdateSourceCollectionCurrentItem();
                OnCurrentChanged(args);
            }
        }

        private void OnSourceCollectionViewCurrentChanging(object sender, CurrentChangingEventArgs args)
        {
            OnCurrentChanging(args);
        }

        /// <summary>
        /// CurrentChanged is forwarded only when this view's currency actually moved in response.
        /// </summary>
        private void OnSourceCollectionViewCurrentChanged(object sender, EventArgs args)
        {
            if (UpdateCurrentItemFromSourceCollection())
            {
                OnCurrentChanged(args);
            }
        }

        /// <summary>
        /// Only paged-view property names from a foreign paged source are re-raised; other property
        /// changes on the source are ignored.
        /// </summary>
        private void OnSourceCollectionPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (IsSourceCollectionPaged && args.IsPagedCollectionViewProperty())
                RaisePropertyChanged(args);
        }

        /// <summary>
        /// Raises directly to handlers, bypassing the virtual OnPropertyChanged.
        /// </summary>
        private void RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        /// <summary>
        /// Items are compared by reference, since both sides are typed object. The guard flag stops
        /// the source's resulting CurrentChanged from moving this view back.
        /// </summary>
        private void UpdateSourceCollectionCurrentItem()
        {
            if (this.SourceCollectionView == null || isUpdatingCurrentItem)
                return;

            if (this.SourceCollectionView.CurrentItem != this.CurrentItem)
            {
                this.isUpdatingCurrentItem = true;
                this.SourceCollectionView.MoveCurrentTo(this.CurrentItem);
                this.isUpdatingCurrentItem = false;
            }
        }

        /// <summary>
        /// Returns true only when this view's current item was actually moved. The deferred check
        /// comes before reading CurrentItem, which would throw while deferred; the request is
        /// recorded and completed later by the CollectionView setter.
        /// </summary>
        private bool UpdateCurrentItemFromSourceCollection()
        {
            if (this.SourceCollectionView == null || isUpdatingCurrentItem)
                return false;

            if (IsRefreshDeferred)
            {
                NeedRefreshCurrentItem = true;
                return false;
            }

            if (this.CurrentItem != this.SourceCollectionView.CurrentItem)
            {
                this.isUpdatingCurrentItem = true;
                this.MoveCurrentTo(this.SourceCollectionView.CurrentItem);
                this.isUpdatingCurrentItem = false;
                return true;
            }
            return false;
        }


        #region Listeners
        /// <summary>
        /// Each field holds one subscription to one named event and is null while unsubscribed; the
        /// Unsubscribe methods end it with Dispose.
        /// </summary>
        private Listener<QueryableCollectionView, NotifyGroupCollectionChangedEventArgs> collectionViewGroupCollectionChangedListener;
        private Listener<System.Collections.Specialized.INotifyCollectionChanged, NotifyCollectionChangedEventArgs> collectionViewCollectionChangedListener;
        private Listener<INotifyPropertyChanged, PropertyChangedEventArgs> collectionViewPropertyChangedListener;
        private Listener<ICollectionView, CurrentChangingEventArgs> collectionViewCurrentChangingListener;
        private Listener<ICollectionView, System.EventArgs> collectionViewCurrentChangedListener;
        private Listener<ICollectionView, CurrentChangingEventArgs> sourceCollectionViewCurrentChangingListener;
        private Listener<ICollectionView, System.EventArgs> sourceCollectionViewCurrentChangedListener;
        private Listener<IPagedCollectionView, PageChangingEventArgs> sourcePagedCollectionViewPageChangingListener;
        private Listener<IPagedCollectionView, EventArgs> sourcePagedCollectionViewPageChangedListener;
        
        private Listener<INotifyPropertyChanged, PropertyChangedEventArgs> sourceCollectionPropertyChangedListener;

        #region Collection View GroupComplete Changed

        /// <summary>
        /// Overwrites the field without disposing a previous listener, so callers unsubscribe
        /// first, as the CollectionView setter does.
        /// </summary>
        private void SubscribeToCollectionViewGroupCollectionChanged()
        {
            if (EnsureCollectionView())
                this.collectionViewGroupCollectionChangedListener = new Listener<QueryableCollectionView, NotifyGroupCollectionChangedEventArgs>("GroupCollectionChanged", CollectionView, OnCollectionViewGroupCollectionChanged);
        }

        /// <summary>
        /// Safe to call repeatedly; the field is cleared after disposing.
        /// </summary>
        private void UnsubscribeFromCollectionViewGroupCollectionChanged()
        {
            if (this.collectionViewGroupCollectionChangedListener != null)
            {
                this.collectionViewGroupCollectionChangedListener.Dispose();
                this.collectionViewGroupCollectionChangedListener = null;
            }
        }
        #endregion

        #region CollectionView CollectionChanged

        /// <summary>
        /// This listener feeds OnCollectionViewCollectionChanged, the only path by which view
        /// changes reach CollectionChanged.
        /// </summary>
        private void SubscribeToCollectionViewCollectionChanged()
        {
            if (EnsureCollectionView())
                this.collectionViewCollectionChangedListener = new Listener<System.Collections.Specialized.INotifyCollectionChanged, NotifyCollectionChangedEventArgs>("CollectionChanged", CollectionView, OnCollectionViewCollectionChanged);
        }

        private void UnsubscribeFromCollectionViewCollectionChanged()
        {
            if (this.collectionViewCollectionChangedListener != null)
            {
                this.collectionViewCollectionChangedListener.Dispose();
                this.collectionViewCollectionChangedListener = null;
            }
        }
        #endregion

        #region CollectionView PropertyChanged

        /// <summary>
        /// View property changes are forwarded through the virtual OnPropertyChanged.
        /// </summary>
        private void SubscribeToCollectionViewPropertyChanged()
        {
            if (EnsureCollectionView())
                this.collectionViewPropertyChangedListener = new Listener<INotifyPropertyChanged, PropertyChangedEventArgs>("PropertyChanged", CollectionView, OnCollectionViewPropertyChanged);
        }

        private void UnsubscribeFromCollectionViewPropertyChanged()
        {
            if (this.collectionViewPropertyChangedListener != null)
            {
                this.collectionViewPropertyChangedListener.Dispose();
                this.collectionViewPropertyChangedListener = null;
            }
        }
        #endregion

        #region CollectionView CurrentChanging

        /// <summary>
        /// Forwards the view's currency-changing notices; they are suppressed while refresh is
        /// deferred.
        /// </summary>
        private void SubscribeToCollectionViewCurrentChanging()
        {
            if (EnsureCollectionView())
                this.collectionViewCurrentChangingListener = new Listener<ICollectionView, CurrentChangingEventArgs>("CurrentChanging", CollectionView, OnCollectionViewCurrentChanging);
        }

        private void UnsubscribeFromCollectionViewCurrentChanging()
        {
            if (this.collectionViewCurrentChangingListener != null)
            {
                this.collectionViewCurrentChangingListener.Dispose();
                this.collectionViewCurrentChangingListener = null;
            }
        }
        #endregion

        #region CollectionView CurrentChanged

        /// <summary>
        /// Subscribing through EnsureCollectionView can adopt the inner view as a side effect.
        /// </summary>
        private void SubscribeToCollectionViewCurrentChanged()
        {
            if (EnsureCollectionView())
                this.collectionViewCurrentChangedListener = new Listener<ICollectionView, System.EventArgs>("CurrentChanged", CollectionView, OnCollectionViewCurrentChanged);
        }

        private void UnsubscribeFromCollectionViewCurrentChanged()
        {
            if (this.collectionViewCurrentChangedListener != null)
            {
                this.collectionViewCurrentChangedListener.Dispose();
                this.collectionViewCurrentChangedListener = null;
            }
        }
        #endregion

        #region Source CollectionView CurrentChanging

        /// <summary>
        /// These subscribe to the source, not the view, and only when the source is a foreign or
        /// queryable ICollectionView.
        /// </summary>
        private void SubscribeToSourceCollectionViewCurrentChanging()
        {
            if (this.SourceCollectionView != null)
                this.sourceCollectionViewCurrentChangingListener = new Listener<ICollectionView, CurrentChangingEventArgs>("CurrentChanging", this.SourceCollectionView, OnSourceCollectionViewCurrentChanging);
        }

        private void UnsubscribeFromSourceCollectionViewCurrentChanging()
        {
            if (this.sourceCollectionViewCurrentChangingListener != null)
            {
                this.sourceCollectionViewCurrentChangingListener.Dispose();
                this.sourceCollectionViewCurrentChangingListener = null;
            }
        }
        #endregion

        #region Source CollectionView CurrentChanged

        /// <summary>
        /// Drives UpdateCurrentItemFromSourceCollection when the source moves its current item.
        /// </summary>
        private void SubscribeToSourceCollectionViewCurrentChanged()
        {
            if (this.SourceCollectionView != null)
                this.sourceCollectionViewCurrentChangedListener = new Listener<ICollectionView, System.EventArgs>("CurrentChanged", this.SourceCollectionView, OnSourceCollectionViewCurrentChanged);
        }

        private void UnsubscribeFromSourceCollectionViewCurrentChanged()
        {
            if (this.sourceCollectionViewCurrentChangedListener != null)
            {
                this.sourceCollectionViewCurrentChangedListener.Dispose();
                this.sourceCollectionViewCurrentChangedListener = null;
            }
        }
        #endregion

        #region Source Paged CollectionView Page Changing

        /// <summary>
        /// PageChanging from a paged source is re-raised unchanged, so the same arguments reach
        /// this object's handlers.
        /// </summary>
        private void SubscribeToSourcePagedCollectionViewPageChanging()
        {
            if (this.SourcePagedCollectionView != null)
                this.sourcePagedCollectionViewPageChangingListener = new Listener<IPagedCollectionView, PageChangingEventArgs>("PageChanging", this.SourcePagedCollectionView, OnSourcePagedCollectionViewPageChanging);
        }

        private void UnsubscribeFromSourcePagedCollectionViewPageChanging()
        {
            if (this.sourcePagedCollectionViewPageChangingListener != null)
            {
                this.sourcePagedCollectionViewPageChangingListener.Dispose();
                this.sourcePagedCollectionViewPageChangingListener = null;
            }
        }
        #endregion

        #region Source Paged CollectionView Page Changed

        /// <summary>
        /// PageChanged is raised on this object only through this source listener.
        /// </summary>
        private void SubscribeToSourcePagedCollectionViewPageChanged()
        {
            if (this.SourcePagedCollectionView != null)
                this.sourcePagedCollectionViewPageChangedListener = new Listener<IPagedCollectionView, System.EventArgs>("PageChanged", this.SourcePagedCollectionView, OnSourcePagedCollectionViewPageChanged);
        }

        private void UnsubscribeFromSourcePagedCollectionViewPageChanged()
        {
            if (this.sourcePagedCollectionViewPageChangedListener != null)
            {
                this.sourcePagedCollectionViewPageChangedListener.Dispose();
                this.sourcePagedCollectionViewPageChangedListener = null;
            }
        }
        #endregion

        #region Source Collection PropertyChanged

        /// <summary>
        /// Any source that implements INotifyPropertyChanged gets this listener; the handler
        /// filters which properties pass.
        /// </summary>
        private void SubscribeToSourceCollectionPropertyChanged()
        {
            var source = this.SourceCollection as INotifyPropertyChanged;
            if (source != null)
                this.sourceCollectionPropertyChangedListener = new Listener<INotifyPropertyChanged, PropertyChangedEventArgs>("PropertyChanged", source, OnSourceCollectionPropertyChanged);
        }

        private void UnsubscribeFromSourceCollectionPropertyChanged()
        {
            if (this.sourceCollectionPropertyChangedListener != null)
            {
                this.sourceCollectionPropertyChangedListener.Dispose();
                this.sourceCollectionPropertyChangedListener = null;
            }
        }
        #endregion

        #endregion


        /// <summary>
        /// Announces the view swap to bindings on CollectionView.
        /// </summary>
        private void RaiseCollectionViewPropertyChanged()
        {
            this.RaisePropertyChanged(new PropertyChangedEventArgs("CollectionView"));
        }


        /// <summary>
        /// The count checks avoid raising Clear notifications on collections that are already
        /// empty.
        /// </summary>
        private void ClearLocalDescriptors()
        {
            if (this.FilterDescriptors.Count > 0)
                this.FilterDescriptors.Clear();
            if (this.GroupDescriptors.Count > 0)
                this.GroupDescriptors.Clear();
            if (this.SortDescriptors.Count > 0)
                this.SortDescriptors.Clear();
        }

        /// <summary>
        /// Only the descriptions are cleared here; filters have no description counterpart.
        /// </summary>
        private void ClearLocalDescriptions()
        {
            if (this.GroupDescriptions.Count > 0)
                this.GroupDescriptions.Clear();
            if (this.SortDescriptions.Count > 0)
                this.SortDescriptions.Clear();
        }

        /// <summary>
        /// No old view means compatible, while a missing new view means incompatible.
        /// </summary>
        private static bool ElementTypesAreCompatible(QueryableCollectionView newCollectionView, QueryableCollectionView oldCollectionView)
        {
            if (oldCollectionView == null)
                return true;
            else
                return newCollectionView != null && newCollectionView.ElementType.IsCompatibleWith(oldCollectionView.ElementType);
        }

        /// <summary>
        /// No old view, no new view, a DataRow or DataRowView element type, or a different element
        /// type all count as different. For the same type, properties are matched by name and type,
        /// with AreEqual for DynamicObject types and AreEquivalent otherwise. The same class with
        /// the same properties gives false, so no ItemProperties notice is raised.
        /// </summary>
        private static bool ItemPropertiesAreDifferent(QueryableCollectionView newCollectionView, QueryableCollectionView oldCollectionView)
        {
            if (oldCollectionView == null)
                return true;
            else if (newCollectionView != null)
            {
                // Why? because a DataRow does not inherit the indexer from DataRowView, but the indexer for settings the value does work
                if (newCollectionView.ElementType.IsCompatibleWith(typeof(DataRow))
                    || newCollectionView.ElementType.IsCompatibleWith(typeof(DataRowView)))
                    return true;
                else if (newCollectionView.ElementType != oldCollectionView.ElementType)
                    return true;
                else if (typeof(System.Dynamic.DynamicObject).IsAssignableFrom(newCollectionView.ElementType))
                    return !CollectionHelper.AreEqual(oldCollectionView.ItemProperties, newCollectionView.ItemProperties,
                        (o, n) => object.Equals(o.Name, n.Name) && object.Equals(o.PropertyType, n.PropertyType));
                else
                    return !CollectionHelper.AreEquivalent(oldCollectionView.ItemProperties, newCollectionView.ItemProperties,
                        (o, n) => object.Equals(o.Name, n.Name) && object.Equals(o.PropertyType, n.PropertyType));
            }
            else
                return true;
        }

        /// <summary>
        /// The managers are suspended so removing the local descriptors from the old view is not
        /// mirrored back as local removals.
        /// </summary>
        private void RemoveDescriptorsFromCollectionView()
        {
            if (this.CollectionView != null)
            {
                using (this.collectionManagers.Suspend())
                {
                    this.CollectionView.FilterDescriptors.RemoveItems(this.FilterDescriptors);
                    this.CollectionView.SortDescriptors.RemoveItems(this.SortDescriptors);
                    this.CollectionView.GroupDescriptors.RemoveItems(this.GroupDescriptors);
                }
            }
        }

        #region Event Distributions
        /// <summary>
        /// Filter, sort and group descriptors are pushed from the local collections onto the
        /// current view.
        /// </summary>
        private void EqualizeDescriptors()
        {
            this.EqualizeFilterDescriptors();
            this.EqualizeSortDescriptors();
            this.EqualizeGroupDescriptors();
        }

        private void EqualizeDescriptions()
        {
            this.EqualizeSortDescriptions();
            this.EqualizeGroupDescriptions();
        }
        #endregion


        /// <summary>
        /// Cached Count, returned unchanged while notifications are suspended.
        /// </summary>
        int count;

        #region IPagedCollectionView Members

        /// <summary>
        /// These events are raised only in response to a paged source's own events.
        /// </summary>
        public event EventHandler<EventArgs> PageChanged;
        public event EventHandler<PageChangingEventArgs> PageChanging;

        /// <summary>
        /// Every paging member goes to PagedCollectionView, which may create the inner view when
        /// neither source nor view exists.
        /// </summary>
        public bool MoveToFirstPage()
        {
            return this.PagedCollectionView.MoveToFirstPage();
        }

        public bool MoveToLastPage()
        {
            return this.PagedCollectionView.MoveToLastPage();
        }

        public bool MoveToNextPage()
        {
            return this.PagedCollectionView.MoveToNextPage();
        }

        public bool MoveToPage(int pageIndex)
        {
            return this.PagedCollectionView.MoveToPage(pageIndex);
        }

        public bool MoveToPreviousPage()
        {
            return this.PagedCollectionView.MoveToPreviousPage();
        }

        public bool CanChangePage
        {
            get { return this.PagedCollectionView.CanChangePage; }
        }

        public bool IsPageChanging
        {
            get { return this.PagedCollectionView.IsPageChanging; }
        }

        public int ItemCount
        {
            get { return this.PagedCollectionView.ItemCount; }
        }

        public int PageIndex
        {
            get { return this.PagedCollectionView.PageIndex; }
        }

        /// <summary>
        /// Setting this before any view exists stores it on the inner view, which the
        /// CollectionView setter later carries over.
        /// </summary>
        public int PageSize
        {
            get { return this.PagedCollectionView.PageSize; }
            set { this.PagedCollectionView.PageSize = value; }
        }

        public int TotalItemCount
        {
            get { return this.PagedCollectionView.TotalItemCount; }
        }

        private void OnSourcePagedCollectionViewPageChanging(object sender, PageChangingEventArgs args)
        {
            OnPageChanging(args);
        }

        private void OnPageChanging(PageChangingEventArgs args)
        {
            if (PageChanging != null)
                PageChanging(this, args);
        }

        private void OnSourcePagedCollectionViewPageChanged(object sender, EventArgs args)
        {
            this.OnPageChanged(args);
        }

        private void OnPageChanged(EventArgs args)
        {
            if (PageChanged != null)
                PageChanged(this, args);
        }

        /// <summary>
        /// True only for an external paged source, never for a QueryableCollectionView source,
        /// which serves as the view itself.
        /// </summary>
        internal bool IsSourceCollectionPaged
        {
            get
            {
                return this.SourceCollection is IPagedCollectionView
                    && !(this.SourceCollection is QueryableCollectionView);
            }
        }

        /// <summary>
        /// Paging goes to a paged source first, otherwise to the view, otherwise to the inner view
        /// created on demand, so this getter never returns null.
        /// </summary>
        internal IPagedCollectionView PagedCollectionView
        {
            get
            {
                IPagedCollectionView pagedView = (this.SourceCollection as IPagedCollectionView) ?? this.CollectionView;
                if (pagedView == null)
                {
                    this.EnsureInternalView();
                    pagedView = this.InternalView;
                }
                return pagedView;
            }
        }
        #endregion
    }
}

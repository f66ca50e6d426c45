/*
 * Abstract WPF control base that owns a DataItemCollection and keeps SelectedItem, CurrentItem and
 * SelectedItems for derived item controls, handing the selection bookkeeping to an
 * ItemSelectionHandler built in the constructor. Row containers (RadRowItem) raise Selected,
 * Unselected and IsCurrentChanged routed events. Class handlers registered in the static
 * constructor catch these as they bubble. If the row belongs to this control and its state
 * disagrees with the handler, they push the change into ItemSelection. The explicit
 * ISelectorInternal members expose these properties, a vetoable SelectionChanging request,
 * SelectionChanged and the abstract container flags to code holding the control as
 * ISelectorInternal. Items notifications raised off the UI thread are marshalled to the Dispatcher
 * before they reach the virtual hooks.
 */
using System;
using TORBELOR.Windows.Data.Selection;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Windows.Controls;
using TORBELOR.Windows.Data;


namespace TORBELOR.Windows.Controls
{
    public abstract class DataControl : Control, INotifyPropertyChanged, ISelectorInternal
    {
        #region ItemsSource

        /// <summary>
        /// ItemsSource is typed as object, and a change is only forwarded to the virtual
        /// OnItemsSourceChanged, so derived classes decide how the source feeds Items.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource",
            typeof(object),
            typeof(DataControl),
            new PropertyMetadata(null, OnItemsSourcePropertyChanged));

        /// <summary>
        /// Cache for the lazily created TableDefinition; stays null until the getter first runs.
        /// </summary>
        private TableDefinition tableDefinition;

        public object ItemsSource
        {
            get
            {
                return this.GetValue(ItemsSourceProperty);
            }
            set
            {
                this.SetValue(ItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Private and assigned only in the constructor, so the event subscriptions made there stay
        /// attached to the same collection for the control's lifetime.
        /// </summary>
        private DataItemCollection items;

        public DataItemCollection Items
        {
            get
            {
                return this.items;
            }
        }

        protected DataControl()
            : base()
        {
            // Items must exist before InitializeSelection, which hands this.Items to the
            // ItemSelectionHandler; SelectedItems is also assigned first, so it is non-null when
            // the handler is built.
            this.items = new DataItemCollection();
            this.Items.PropertyChanged += this.OnItemsPropertyChangedDispatch;
            this.Items.CollectionChanged += this.OnItemsCollectionChangedDispatch;
            this.SelectedItems = new ObservableCollection<object>();
            // InitializeSelection is virtual and runs here, before any derived constructor body,
            // so an override sees derived fields still at their defaults.
            this.InitializeSelection();
        }

        /// <summary>
        /// On the UI thread the hook runs synchronously; otherwise it is queued with BeginInvoke
        /// and runs later with the same sender and args, so the collection may have moved on by the
        /// time the hook sees them.
        /// </summary>
        private void OnItemsPropertyChangedDispatch(object sender, PropertyChangedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.OnItemsPropertyChanged(sender, e);
            }
            else
            {
                this.Dispatcher.BeginInvoke((Action)delegate() { this.OnItemsPropertyChanged(sender, e); });
            }
        }

        protected virtual void OnItemsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Same marshalling as OnItemsPropertyChangedDispatch, applied to collection changes.
        /// </summary>
        private void OnItemsCollectionChangedDispatch(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (this.Dispatcher.CheckAccess())
            {
                this.OnItemsCollectionChanged(sender, e);
            }
            else
            {
                this.Dispatcher.BeginInvoke((Action)delegate() { this.OnItemsCollectionChanged(sender, e); });
            }
        }

        protected virtual void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// CreateTableDefinition runs on the first get and its result is cached; the base factory
        /// returns null and a null result leaves the cache empty, so the factory is called again on
        /// every get until it returns an object.
        /// </summary>
        public TableDefinition TableDefinition
        {
            get
            {
                if (this.tableDefinition == null)
                {
                    this.tableDefinition = this.CreateTableDefinition();
                }
                return this.tableDefinition;
            }
        }

        /// <summary>
        /// Refreshes the collection view of Items; does nothing while Items has no CollectionView.
        /// </summary>
        public void Rebind()
        {
            if (this.Items.CollectionView != null)
            {
                this.Items.CollectionView.Refresh();
            }
        }

        protected internal virtual TableDefinition CreateTableDefinition()
        {
            return null;
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
        }

        /// <summary>
        /// Static callback required by the dependency property system; it only casts and forwards
        /// the old and new values to the instance hook.
        /// </summary>
        private static void OnItemsSourcePropertyChanged(DependencyObject origin, DependencyPropertyChangedEventArgs args)
        {
            DataControl dataControl = (DataControl)origin;

            dataControl.OnItemsSourceChanged(args.OldValue, args.NewValue);
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The CurrentItem and SelectedItem callbacks call this, so plain INotifyPropertyChanged
        /// listeners see those dependency property changes too.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region CurrentItem

        /// <summary>
        /// Maps a row container to its data item, by default the row's DataContext; derived
        /// controls may override it. The container is dereferenced, so it must not be null here.
        /// </summary>
        internal virtual object GetItemAssotiatedWithContainer(RadRowItem container)
        {
            return container.DataContext;
        }

        /// <summary>
        /// ItemCoerce returns this to reject a value; WPF then keeps the property's previous
        /// effective value.
        /// </summary>
        internal static readonly object UnsetValue = DependencyProperty.UnsetValue;

        /// <summary>
        /// Coercion shared by CurrentItem and SelectedItem. Null always passes, and a non-null
        /// value passes only if Items contains it (IndexOf &gt;= 0). Any other value, or any
        /// non-null value while Items is null, becomes UnsetValue. Example: setting SelectedItem to
        /// an object that is not in Items leaves the old value in place, while setting it to null
        /// clears it.
        /// </summary>
        private static object ItemCoerce(DependencyObject d, object baseValue)
        {
            DataControl editor = (DataControl)d;

            if (baseValue == null)
            {
                return baseValue;
            }

            if (editor.Items == null)
            {
                return UnsetValue;
            }

            int indexOf = editor.Items.IndexOf(baseValue);
            if (indexOf >= 0)
            {
                return baseValue;
            }

            return UnsetValue;
        }

        /// <summary>
        /// Registered through DependencyPropertyExtensions.Register with ItemCoerce, so CurrentItem
        /// is limited to null or members of Items.
        /// </summary>
        public static readonly DependencyProperty CurrentItemProperty = DependencyPropertyExtensions.Register("CurrentItem",
                                                                                                               typeof(object),
                                                                                                               typeof(DataControl),
                                                                                                               new PropertyMetadata(null, CurrentItemChanged, ItemCoerce));

        public object CurrentItem
        {
            get
            {
                return this.GetValue(CurrentItemProperty);
            }
            set
            {
                this.SetValue(CurrentItemProperty, value);
            }
        }

        /// <summary>
        /// Order: notify INotifyPropertyChanged listeners, then pass the coerced value to
        /// ItemSelection.SetCurrentItem unless ItemSelection.ChangeInProgress is true, then call
        /// the derived hook. The value is read back with GetValue rather than taken from
        /// e.NewValue.
        /// </summary>
        private static void CurrentItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataControl editor = (DataControl)d;

            editor.OnPropertyChanged("CurrentItem");
            if (editor.ItemSelection != null && !editor.ItemSelection.ChangeInProgress)
            {
                editor.ItemSelection.SetCurrentItem(d.GetValue(e.Property));
            }

            editor.OnCurrentItemChanged();
        }

        protected virtual void OnCurrentItemChanged()
        {
        }

        #endregion

        #region SelectedItem

        /// <summary>
        /// Binds two-way by default, so a binding on SelectedItem writes changes back to its source
        /// without Mode=TwoWay; coerced by ItemCoerce like CurrentItem.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem",
                                                                                                     typeof(object),
                                                                                                     typeof(DataControl),
                                                                                                     new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedItemChanged, ItemCoerce));

        public object SelectedItem
        {
            get
            {
                return this.GetValue(SelectedItemProperty);
            }
            set
            {
                this.SetValue(SelectedItemProperty, value);
            }
        }

        /// <summary>
        /// Unlike CurrentItemChanged, the derived hook OnSelectedItemChanged runs before
        /// ItemSelection is told. The handler is then asked to select just this one item, using the
        /// effective value read back from the property, unless ChangeInProgress is true.
        /// </summary>
        private static void SelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataControl editor = (DataControl)d;

            editor.OnPropertyChanged("SelectedItem");
            editor.OnSelectedItemChanged(e.OldValue, e.NewValue);

            if (editor.ItemSelection != null && !editor.ItemSelection.ChangeInProgress)
            {
                editor.ItemSelection.SelectJustOneItem(d.GetValue(e.Property));
            }
        }

        protected virtual void OnSelectedItemChanged(object oldItem, object newItem)
        {
        }

        #endregion

        #region CanUserSelect

        /// <summary>
        /// Defaults to true; a change is only forwarded to OnCanUserSelectChanged, which does
        /// nothing here.
        /// </summary>
        public static readonly DependencyProperty CanUserSelectProperty = DependencyProperty.Register(
            "CanUserSelect",
            typeof(bool),
            typeof(DataControl),
            new PropertyMetadata(true, OnCanUserSelectPropertyChanged));

        public bool CanUserSelect
        {
            get
            {
                return (bool)this.GetValue(CanUserSelectProperty);
            }
            set
            {
                this.SetValue(CanUserSelectProperty, value);
            }
        }

        private static void OnCanUserSelectPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DataControl dataControl = (DataControl)d;

            dataControl.OnCanUserSelectChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        protected virtual void OnCanUserSelectChanged(bool oldValue, bool newValue)
        {
        }

        #endregion

        #region IsSynchronizedWithCurrentItem Property

        #region Public Properties

        /// <summary>
        /// Gets or sets whether <see cref="CurrentItem"/> is synchronized with the <see cref="SelectedItem"/>.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(NullableBoolConverter))]
        public bool? IsSynchronizedWithCurrentItem
        {
            get
            {
                return (bool?)this.GetValue(IsSynchronizedWithCurrentItemProperty);
            }
            set
            {
                this.SetValue(IsSynchronizedWithCurrentItemProperty, value);
            }
        }

        #endregion

        #region Public Fields

        /// <summary>
        /// Identifies the IsSynchronizedWithCurrentItem dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSynchronizedWithCurrentItemProperty =
            DependencyProperty.Register("IsSynchronizedWithCurrentItem",
                                        typeof(bool?),
                                        typeof(DataControl),
                                        new PropertyMetadata(null, OnIsSynchronizedWithCurrentItemChanged));
        #endregion

        #region Internal Methods

        /// <summary>
        /// Occurs when the value of the IsSynchronizedWithCurrentItem dependency property has changed.
        /// </summary>
        private static void OnIsSynchronizedWithCurrentItemChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            ((DataControl)target).OnIsSynchronizedWithCurrentItemChanged();
        }

        /// <summary>
        /// Any change, including one to null, asks ItemSelection to try to sync SelectedItem with
        /// CurrentItem; nothing happens while there is no handler.
        /// </summary>
        private void OnIsSynchronizedWithCurrentItemChanged()
        {
            if (this.ItemSelection != null)
            {
                this.ItemSelection.TrySyncSelectedWithCurrent();
            }
        }

        #endregion

        #endregion

        #region SelectionPropertyChanged

        /// <summary>
        /// Called for both Selected and Unselected row events; the row's current IsSelected decides
        /// which check applies. An event is acted on only when the row belongs to this control and
        /// its state disagrees with ItemSelection. Example: a row turning selected for an item the
        /// handler already counts as selected is ignored.
        /// </summary>
        internal void ProcessSelectionEvent(RadRowItem rowItem, RadRoutedEventArgs e)
        {
            bool dispatchEvent = false;

            if ((rowItem.IsSelected) && this.ShouldProcessSelect(rowItem))
            {
                dispatchEvent = true;
            }
            else if (!(rowItem.IsSelected) && this.ShouldProcessUnselect(rowItem))
            {
                dispatchEvent = true;
            }

            if (dispatchEvent)
            {
                NotifyIsSelectedChanged(this, e.OriginalSource as RadRowItem, e);
            }
        }

        /// <summary>
        /// Forwards a row's IsCurrent change only when selection handling is on and the row's
        /// selector is this control.
        /// </summary>
        internal void ProcessCurrentChangedEvent(RadRowItem rowItem, RadRoutedEventArgs e)
        {
            if (ShouldProcessCurrentChange(rowItem))
            {
                NotifyIsCurrentChanged(this, e.OriginalSource as RadRowItem, e);
            }
        }

        /// <summary>
        /// Returns false when there is no ItemSelection, so without a handler every item counts as
        /// unselected.
        /// </summary>
        internal bool IsItemSelected(object dataItem)
        {
            bool isSelected = false;

            if (this.ItemSelection != null)
            {
                isSelected = this.ItemSelection.GetIsItemSelected(dataItem);
            }

            return isSelected;
        }

        /// <summary>
        /// True when handling is on, the row reports this control as its selector, and the row's
        /// Item is not yet selected in the handler. A row whose GetSelector returns null, as the
        /// base RadRowItem does, never matches.
        /// </summary>
        private bool ShouldProcessSelect(RadRowItem selectedRow)
        {
            return (this.ShouldHandleSelection
                           && (this == selectedRow.GetSelector())
                           && !this.IsItemSelected(selectedRow.Item));
        }

        /// <summary>
        /// Mirror of ShouldProcessSelect: acts only while the handler still counts the row's Item
        /// as selected.
        /// </summary>
        private bool ShouldProcessUnselect(RadRowItem unselectedRow)
        {
            return (this.ShouldHandleSelection
                && (this == unselectedRow.GetSelector())
                && this.IsItemSelected(unselectedRow.Item));
        }

        internal bool ShouldProcessCurrentChange(RadRowItem currentRow)
        {
            return (this.ShouldHandleSelection
                    && this == currentRow.GetSelector());
        }

        /// <summary>
        /// A call for another control marks the routed event handled and returns. Otherwise the
        /// container's data item is selected or deselected in ItemSelection according to
        /// container.IsSelected, and a null data item is ignored.
        /// </summary>
        internal void NotifyIsSelectedChanged(DataControl dataControl, RadRowItem container, RadRoutedEventArgs e)
        {
            if (dataControl == null || dataControl != this)
            {
                e.Handled = true;
                return;
            }

            object dataItem = this.GetItemAssotiatedWithContainer(container);

            if ((container != null)
                && (dataItem != null))
            {
                if (container.IsSelected)
                {
                    this.ItemSelection.PerformSelection(dataItem);
                }
                else
                {
                    this.ItemSelection.DeselectItem(dataItem);
                }
            }
        }

        /// <summary>
        /// Same control check as NotifyIsSelectedChanged. A current row makes its data item current
        /// and a non-current row clears the current item. Nothing happens while ItemSelection is
        /// missing or reports a change in progress.
        /// </summary>
        private void NotifyIsCurrentChanged(DataControl dataControl, RadRowItem container, RadRoutedEventArgs e)
        {
            if (dataControl == null || dataControl != this)
            {
                e.Handled = true;
                return;
            }

            object dataItem = GetItemAssotiatedWithContainer(container);

            if ((container != null)
                && (this.ItemSelection != null)
                && !this.ItemSelection.ChangeInProgress
                && (dataItem != null))
            {
                if (container.IsCurrent)
                {
                    this.ItemSelection.SetCurrentItem(dataItem);
                }
                else
                {
                    this.ItemSelection.SetCurrentItem(null);
                }
            }
        }

        /// <summary>
        /// A derived control can return false to opt out; the base InitializeSelection then creates
        /// no ItemSelectionHandler and every ShouldProcess check fails.
        /// </summary>
        protected virtual bool ShouldHandleSelection
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Selection

        #region SelectionChanged

        /// <summary>
        /// Bubbling routed event raised by RaiseSelectionChangedEvent, carrying the change's
        /// selected items as AddedItems and unselected items as RemovedItems.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(EventHandler<SelectionChangeEventArgs>), typeof(DataControl));

        public event EventHandler<SelectionChangeEventArgs> SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        #endregion

        /// <summary>
        /// Bubbling routed event raised by RequestSelectionChange; a listener that sets Cancel
        /// makes that request return false.
        /// </summary>
        public static readonly RoutedEvent SelectionChangingEvent =
            EventManager.RegisterRoutedEvent("SelectionChanging", RoutingStrategy.Bubble, typeof(EventHandler<SelectionChangingEventArgs>), typeof(DataControl));

        public event EventHandler<SelectionChangingEventArgs> SelectionChanging
        {
            add { this.AddHandler(SelectionChangingEvent, value); }
            remove { this.RemoveHandler(SelectionChangingEvent, value); }
        }

        /// <summary>
        /// Set by InitializeSelection and left null when ShouldHandleSelection is false at that
        /// time.
        /// </summary>
        internal ItemSelectionHandler ItemSelection
        {
            get;
            set;
        }

        /// <summary>
        /// Assigned once in the constructor; the private setter keeps the reference fixed, so
        /// bindings to it stay valid while its contents change.
        /// </summary>
        public ObservableCollection<object> SelectedItems
        {
            get;
            private set;
        }

        /// <summary>
        /// Implemented by derived controls to flag the container of an item as selected or not;
        /// reached through ISelectorInternal.SetIsSelected.
        /// </summary>
        protected abstract void SetIsSelected(object item, bool isSelected);

        protected abstract void SetIsCurrent(object item, bool isCurrent);

        /// <summary>
        /// Converts an ItemSelectionChange into routed event args and raises them through the
        /// virtual overload, which derived controls can override.
        /// </summary>
        internal void RaiseSelectionChangedEvent(ItemSelectionChange selectionChange)
        {
            SelectionChangeEventArgs e = new SelectionChangeEventArgs(selectionChange.SelectedItems, selectionChange.UnselectedItems);
            e.RoutedEvent = SelectionChangedEvent;
            this.RaiseSelectionChangedEvent(e);
        }

        protected virtual void RaiseSelectionChangedEvent(SelectionChangeEventArgs args)
        {
            this.RaiseEvent(args);
        }

        protected virtual void OnSelectionChanging(SelectionChangingEventArgs args)
        {
            this.RaiseEvent(args);
        }

        #region ISelector implementation

        object ISelectorInternal.SelectedItem
        {
            get { return this.SelectedItem; }
            set { this.SelectedItem = value; }
        }

        object ISelectorInternal.CurrentItem
        {
            get { return this.CurrentItem; }
            set { this.CurrentItem = value; }
        }

        ObservableCollection<object> ISelectorInternal.SelectedItems
        {
            get { return this.SelectedItems; }
        }

        bool? ISelectorInternal.IsSynchronizedWithCurrentItem
        {
            get { return this.IsSynchronizedWithCurrentItem; }
            set { this.IsSynchronizedWithCurrentItem = value; }
        }

        void ISelectorInternal.RaiseSelectionChangedEvent(ItemSelectionChange selectionChange)
        {
            this.RaiseSelectionChangedEvent(selectionChange);
        }

        /// <summary>
        /// Builds cancelable SelectionChanging args from the proposed change and raises them
        /// through OnSelectionChanging. Returns false if any listener set Cancel, which lets
        /// listeners veto the change.
        /// </summary>
        bool ISelectorInternal.RequestSelectionChange(ItemSelectionChange selectionChange)
        {
            SelectionChangingEventArgs args = new SelectionChangingEventArgs(
                selectionChange.SelectedItems,
                selectionChange.UnselectedItems);
            args.RoutedEvent = SelectionChangingEvent;

            this.OnSelectionChanging(args);

            return !(args.Cancel);
        }

        void ISelectorInternal.SetIsSelected(object item, bool isSelected)
        {
            this.SetIsSelected(item, isSelected);
        }

        void ISelectorInternal.SetIsCurrent(object item, bool isCurrent)
        {
            this.SetIsCurrent(item, isCurrent);
        }

        event EventHandler<SelectionChangeEventArgs> ISelectorInternal.SelectionChanged
        {
            add { this.SelectionChanged += value; }
            remove { this.SelectionChanged -= value; }
        }

        #endregion

        /// <summary>
        /// Aligns a row's IsCurrent with the handler's record, writing only when they differ. The
        /// write happens between ItemSelection.BeginSelection and CancelSelection. If the value
        /// turns true, the row raises IsCurrentChanged, and NotifyIsCurrentChanged ignores it while
        /// ChangeInProgress is set.
        /// </summary>
        internal void PersistIsCurrentPropertry(RadRowItem container, object dataItem)
        {
            if (this.ItemSelection == null)
            {
                return;
            }
            bool isItemCurrent = this.ItemSelection.GetIsItemCurrent(dataItem);
            bool isRowCurrent = (bool)container.GetValue(RadRowItem.IsCurrentProperty);
            if (isItemCurrent != isRowCurrent)
            {
                this.ItemSelection.BeginSelection();
                container.SetValue(RadRowItem.IsCurrentProperty, isItemCurrent);
                this.ItemSelection.CancelSelection();
            }
        }

        /// <summary>
        /// Aligns a row's IsSelected with the handler's record inside SuspendSelectionHandling and
        /// ResumeSelectionHandling. The write raises Selected or Unselected, but the row now agrees
        /// with the handler, so ShouldProcessSelect and ShouldProcessUnselect both return false.
        /// The row's coercion can still force the value to false when it is not selectable.
        /// </summary>
        internal void PersistIsSelectedProperty(RadRowItem container, object item)
        {
            if (this.ItemSelection == null)
            {
                return;
            }
            bool isItemSelected = this.ItemSelection.GetIsItemSelected(item);
            bool isRowSelected = (bool)container.GetValue(RadRowItem.IsSelectedProperty);

            if (isItemSelected != isRowSelected)
            {
                this.ItemSelection.SuspendSelectionHandling();
                container.SetValue(RadRowItem.IsSelectedProperty, isItemSelected);
                this.ItemSelection.ResumeSelectionHandling();
            }
        }

        /// <summary>
        /// Creates the handler at most once and only when selection handling is on; a derived
        /// override can change or skip this.
        /// </summary>
        protected virtual void InitializeSelection()
        {
            if ((this.ItemSelection == null) && this.ShouldHandleSelection)
            {
                this.ItemSelection = new ItemSelectionHandler(this.Items, this);
            }
        }

        #region Event Handlers
        /// <summary>
        /// Class handlers run for every DataControl and see row events as they bubble, before
        /// instance handlers do. Selected and Unselected go to ProcessSelectionEvent, and
        /// IsCurrentChanged goes to ProcessCurrentChangedEvent.
        /// </summary>
        static DataControl()
        {
            EventManager.RegisterClassHandler(typeof(DataControl), RadRowItem.SelectedEvent, new RadRoutedEventHandler(OnSelected));
            EventManager.RegisterClassHandler(typeof(DataControl), RadRowItem.UnselectedEvent, new RadRoutedEventHandler(OnUnselected));
            EventManager.RegisterClassHandler(typeof(DataControl), RadRowItem.IsCurrentChangedEvent, new RadRoutedEventHandler(OnIsCurrentChanged));
        }

        /// <summary>
        /// OriginalSource is the row that raised the event, so each DataControl the event bubbles
        /// through compares that row's selector with itself; the cast assumes the source is a
        /// RadRowItem.
        /// </summary>
        private static void OnSelected(object sender, RadRoutedEventArgs e)
        {
            DataControl selector = (DataControl)sender;
            RadRowItem container = (RadRowItem)e.OriginalSource;
            selector.ProcessSelectionEvent(container, e);
        }

        private static void OnUnselected(object sender, RadRoutedEventArgs e)
        {
            DataControl selector = (DataControl)sender;
            RadRowItem container = (RadRowItem)e.OriginalSource;
            selector.ProcessSelectionEvent(container, e);
        }

        private static void OnIsCurrentChanged(object sender, RadRoutedEventArgs e)
        {
            DataControl selector = (DataControl)sender;
            RadRowItem container = (RadRowItem)e.OriginalSource;
            selector.ProcessCurrentChangedEvent(container, e);
        }
        #endregion

        #endregion
    }
}

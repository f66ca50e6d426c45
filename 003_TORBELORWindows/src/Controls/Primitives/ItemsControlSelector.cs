using TORBELOR.Windows.Controls.Internal;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Threading;
using TORBELOR.Windows.Controls.Properties;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Represents an items control that allows the user to select one or more items by using a mouse, keyboard, or stylus.
    /// </summary>
    public class ItemsControlSelector : ItemsControl, IMultiSelector, ISelector, ISelectorInteraction, IAutocomplete, ISupportInitialize
    {
        /// <summary>
        /// Identifies the <see cref="SelectionChanged"/> routed event. 
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = Selector.SelectionChangedEvent.AddOwner(typeof(ItemsControlSelector));
        /// <summary>
        /// Identifies the <see cref="SelectionMode"/> dependency property. 
        /// </summary>
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(SelectionMode), typeof(ItemsControlSelector), new PropertyMetadata(SelectionMode.Single, OnSelectionModeChanged));
        /// <summary>
        /// Identifies the <see cref="SelectedIndex"/> dependency property. 
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyPropertyExtensions.Register("SelectedIndex", typeof(int), typeof(ItemsControlSelector), new PropertyMetadata(-1, OnSelectedIndexChanged, CoerceSelectedIndex));
        /// <summary>
        /// Identifies the <see cref="SelectedItem"/> dependency property. 
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyPropertyExtensions.Register("SelectedItem", typeof(object), typeof(ItemsControlSelector), new PropertyMetadata(null, OnSelectedItemChanged, CoerceSelectedItem));
        /// <summary>
        /// Identifies the <see cref="SelectedValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty = DependencyPropertyExtensions.Register("SelectedValue", typeof(object), typeof(ItemsControlSelector), new PropertyMetadata(null, OnSelectedValueChanged, CoerceSelectedValue));
        /// <summary>
        /// Identifies the <see cref="SelectedValuePath"/> dependency property. 
        /// </summary>
        public static readonly DependencyProperty SelectedValuePathProperty = DependencyProperty.Register("SelectedValuePath", typeof(string), typeof(ItemsControlSelector), new PropertyMetadata(OnSelectedValuePathChanged));
        /// <summary>
        /// Identifies the <see cref="Text"/> dependency property. 
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyPropertyExtensions.Register("Text", typeof(string), typeof(ItemsControlSelector), new PropertyMetadata(null, OnTextChanged, CoerceText));
        /// <summary>
        /// Identifies the <see cref="TextPath"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextPathProperty = DependencyProperty.Register("TextPath", typeof(string), typeof(ItemsControlSelector), new PropertyMetadata(OnTextPathChanged));
        private SelectionHelper selectionHelper;
        private Binding selectedValueBinding;
        private static readonly DependencyProperty DisplayMemberPathInternalProperty = DependencyProperty.Register("DisplayMemberPathInternal", typeof(string), typeof(ItemsControlSelector), new PropertyMetadata(OnDisplayMemberPathInternalChanged));
        private Binding textBinding;

        private ISelectionBehavior selectionBehavior;
        private object cachedSelectedItem;
        private List<object> cachedSelectedItems;

        bool ISelectorInteraction.IsDefaultCollectionView
        {
            get
            {
                return CollectionViewSource.IsDefaultView(ItemsSource as ICollectionView);
            }
        }

        bool ISelectorInteraction.IsItemSelectable(object item)
        {
            return IsItemSelectable(item);
        }

        /// <summary>
        /// Gets whether the specific item could be selected.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected virtual bool/*!*/ IsItemSelectable(object/*!*/ item)
        {
            return true;
        }

        IEnumerable ISelectorInteraction.GetItems()
        {
            return Items;
        }

        /// <summary>
        /// Gets the data item associated with a container.
        /// </summary>
        public virtual object GetDataItem(UIElement container)
        {
            return ItemContainerGenerator.ItemFromContainer(container);
        }

        void ISelectorInteraction.MoveCurrentItemInCollectionView(object item)
        {
            (ItemsSource as ICollectionView).MoveCurrentTo(item);
        }

        /// <summary>
        /// Gets or sets a value that indicates the selection behavior for a <see cref="ItemsControlSelector"/>.
        /// </summary>
        /// <value>One of the <see cref="SelectionMode"/> values. The default value is 
        /// <see cref="SelectionMode.Single"/>.</value>
        public SelectionMode SelectionMode
        {
            get { return (SelectionMode)GetValue(SelectionModeProperty); }
            set { SetValue(SelectionModeProperty, value); }
        }

        /// <summary>
        /// Gets the list of currently selected items in the <see cref="ItemsControlSelector" />.
        /// </summary>
        /// <returns>An <see cref="IList" /> that contains the currently selected items.</returns>
        public IList/*!*/ SelectedItems
        {
            get
            {
                return SelectionHelper.GetSelectedItems();
            }
        }

        private static void OnSelectionModeChanged(DependencyObject/*!*/ d, DependencyPropertyChangedEventArgs e)
        {
            var selectableItemsControl = ((ItemsControlSelector)d);
            selectableItemsControl.OnSelectionModeChanged();
        }

        /// <summary>
        /// Called when selection mode is changed.
        /// </summary>
        protected virtual void OnSelectionModeChanged()
        {
            InitializeSelectionBehavior();
        }

        /// <summary>
        /// Gets the selection helper.
        /// </summary>
        /// <value>The selection helper.</value>
        public SelectionHelper SelectionHelper
        {
            get
            {
                return selectionHelper;
            }
            internal set
            {
                selectionHelper = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ItemsControlSelector" /> class.
        /// </summary>
        public ItemsControlSelector()
        {
            InitializeSelectionBehavior();
            InitializeSelectionHelper();
            ItemSearch = new ItemSearchControl(Items);
            InitializeTextRetriever();
            InitializeValueRetriever();
            IsEnabledChanged += OnIsEnabledChanged;
            cachedSelectedItems = new List<object>();
        }

        /// <summary>
        /// Occurs when the selection of an item changes.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the index of the currently selected item.
        /// </summary>
        /// <value>The index of the currently selected item.</value>
        [Bindable(true, BindingDirection.TwoWay)]
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        [Bindable(true, BindingDirection.TwoWay)]
        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "Matches with ItemsControl property naming.")]
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value of the currently selected item.
        /// </summary>
        /// <value>The value of the currently selected item.</value>
        [Bindable(true, BindingDirection.TwoWay)]
        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path to the property to search for the value in each item in the source collection.
        /// </summary>
        /// <value>The path.</value>
        public string SelectedValuePath
        {
            get { return (string)GetValue(SelectedValuePathProperty); }
            set { SetValue(SelectedValuePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the binding of the <see cref="SelectedValue"/> for each of the items.
        /// </summary>
        /// <value>The binding of the <see cref="SelectedValue"/>.</value>
        public Binding SelectedValueBinding
        {
            get
            {
                return selectedValueBinding;
            }
            set
            {
                if (selectedValueBinding != value)
                {
                    selectedValueBinding = value;
                    OnSelectedValueBindingChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the binding of the text retrieved for each item. If it is not set, a binding will be created 
        /// for a <see cref="DisplayMemberPath"/> property value.
        /// </summary>
        /// <value>The text binding.</value>
        public Binding TextBinding
        {
            get
            {
                return textBinding;
            }
            set
            {
                if (textBinding != value)
                {
                    textBinding = value;
                    OnTextBindingChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text of the selected item.
        /// </summary>
        /// <value>The text of the selected item.</value>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path to the item property to search for text.
        /// </summary>
        /// <value>The text path.</value>
        public string TextPath
        {
            get { return (string)GetValue(TextPathProperty); }
            set { SetValue(TextPathProperty, value); }
        }

        /// <summary>
        /// Gets the searching control used internally.
        /// </summary>
        /// <value>The search control used internally.</value>
        public IItemSearchControl ItemSearch { get; private set; }

        /// <summary>
        /// Gets the value retriever.
        /// </summary>
        /// <value>The value retriever.</value>
        public IValueRetriever ValueRetriever { get; private set; }

        /// <summary>
        /// Gets the text retriever.
        /// </summary>
        /// <value>The text retriever.</value>
        public IValueRetriever TextRetriever { get; private set; }

        internal ISelectionBehavior SelectionBehavior
        {
            get
            {
                return selectionBehavior;
            }

            set
            {
                if (selectionBehavior != value)
                {
                    selectionBehavior = value;
                }
            }
        }

        internal virtual bool IsReadOnlyInternal
        {
            get
            {
                return false;
            }
        }

        private string DisplayMemberPathInternal
        {
            get { return (string)GetValue(DisplayMemberPathInternalProperty); }
            set { SetValue(DisplayMemberPathInternalProperty, value); }
        }

        internal virtual object CoerceSelectedItem(object value)
        {
            if (value != null && !Items.Contains(value))
            {
                return DependencyProperty.UnsetValue;
            }

            return value;
        }

        /// <summary>
        /// Returns a value that indicates whether an item at specified index could be selected.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>true if an item could be selected; otherwise false.</returns>
        protected virtual bool IsIndexSelectable(int index)
        {
            return false;
        }

        /// <summary>
        /// Called when the value of the <see cref="ItemsControl.ItemsSource" /> property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the <see cref="ItemsControl.ItemsSource" /> property.</param>
        /// <param name="newValue">New value of the <see cref="ItemsControl.ItemsSource" /> property.</param>
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            var oldView = oldValue as ICollectionView;
            if (oldView != null)
            {
                oldView.CurrentChanged -= OnCollectionViewCurrentChanged;
            }

            if (!((ISelectorInteraction)this).IsDefaultCollectionView)
            {
                (ItemsSource as ICollectionView).CurrentChanged -= OnCollectionViewCurrentChanged;
                (ItemsSource as ICollectionView).CurrentChanged += OnCollectionViewCurrentChanged;
            }
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        /// <summary>
        /// Called when the items collection associated with the control changes.
        /// </summary>
        /// <param name="e">The event that has occurred.</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            OnItemsChanged(e.Action, e.NewItems, e.OldItems);

            if (SelectedItems.Count > 0 && cachedSelectedItems.Count == 0)
            {
                // depending on the collection view this will not be empty, cache it
                cachedSelectedItems.AddRange(SelectedItems.OfType<object>());
            }

            if (cachedSelectedItem == null)
            {
                // depending on the collection view this will always be available, cache it
                cachedSelectedItem = SelectedItem;
            }

            if (SelectionMode != SelectionMode.Single)
            {
                if (e.OldItems != null && e.OldItems.Count > 0)
                {
                    // deselect the removed items
                    SelectionHelper.DeselectItems(e.OldItems);
                }

            }

            // display member or value path paths could sometimes use null value for value property
            // which must be recalculated
            CoerceValue(SelectedIndexProperty);
            CoerceValue(SelectedItemProperty);
            CoerceValue(SelectedValueProperty);
            CoerceValue(TextProperty);

            if (SelectionMode != SelectionMode.Single && e.Action == NotifyCollectionChangedAction.Reset)
            {
                if (SelectedItems.Count != cachedSelectedItems.Count)
                {
                    // the selected items were reset due to grouping
                    var selectedItems = SelectedItems.OfType<object>();
                    if (selectedItems.Any())
                    {
                        var itemsToReselect = cachedSelectedItems.Except(selectedItems);
                        SelectionHelper.AddToSelection(itemsToReselect);
                        cachedSelectedItems.Clear();
                    }
                }
            }

            if (CanPerformSelection())
            {
                // update selection after changing the item visual state to make the ui more responsive
                UpdatePublicSelectionProperties();
            }
        }

        /// <summary>
        /// Called when the <see cref="ItemsControlSelector.SelectionChanged" /> event occurs.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected virtual void OnSelectionChanged(SelectionChangedEventArgs/*!*/ e)
        {
            RaiseEvent(new SelectionChangedEventArgs(SelectionChangedEvent, e.RemovedItems, e.AddedItems));
        }

        private static object CoerceSelectedIndex(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceSelectedIndex(value);
        }

        private static object CoerceSelectedItem(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceSelectedItem(value);
        }

        private static object CoerceSelectedValue(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceSelectedValue(value);
        }

        private static object CoerceText(DependencyObject d, object value)
        {
            return (d as ItemsControlSelector).CoerceText(value);
        }

        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnSelectedIndexChanged((int)d.GetValue(e.Property));
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnSelectedItemChanged(d.GetValue(e.Property));
        }

        private static void OnSelectedValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).SelectItemWithValue(d.GetValue(e.Property));
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                (d as ItemsControlSelector).SelectItemWithText(e.NewValue.ToString());
            }
        }

        private static void OnTextPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnTextPathChanged();
        }

        private static void OnDisplayMemberPathInternalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnDisplayMemberPathInternalChanged();
        }

        private static void OnSelectedValuePathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ItemsControlSelector).OnSelectedValuePathChanged();
        }

        private void UpdatePublicSelectionProperties()
        {
            using (new ActiveSelectionScope(SelectionHelper))
            {
                // handle selectedItem
                object selectedItem1 = selectionHelper.SelectedItem;
                if (!object.Equals(SelectedItem, selectedItem1))
                {
                    SelectedItem = selectedItem1;
                }

                // handle selectedIndex
                int selectedIndex = selectionHelper.SelectedIndex;
                if (SelectedIndex != selectedIndex)
                {
                    SelectedIndex = selectedIndex;
                }

                // handle selectedValue
                object selectedValue = GetItemValue(SelectedItem);
                if (!object.Equals(SelectedValue, selectedValue))
                {
                    SelectedValue = selectedValue;
                }

                // handle text
                string text = GetItemText(SelectedItem);
                if (!object.Equals(Text, text))
                {
                    Text = text;
                }
            }
        }

        private object GetItemValue(object item)
        {
            return ValueRetriever.GetValue(item);
        }

        private string GetItemText(object item)
        {
            if (item != null)
            {
                return Convert.ToString(TextRetriever.GetValue(item));
            }

            return null;
        }

        private object CoerceSelectedIndex(object value)
        {
            if (value is int && ((int)value) > -1)
            {
                if (((int)value) >= Items.Count)
                {
                    // ignore invalid selected index
                    return selectionHelper.SelectedIndex;
                }

                if (cachedSelectedItem != null)
                {
                    // selection could be performed using a multiple view, so keep selected item if it is saved
                    if (!Items.Contains(cachedSelectedItem))
                    {
                        return -1;
                    }

                    return Items.IndexOf(cachedSelectedItem);
                }   
            }

            return value;
        }

        private object CoerceSelectedValue(object value)
        {
            if (value != null && FindItemWithValue(value) == null)
            {
                if (!Items.OfType<object>().Any() || SelectedItem == null)
                {
                    return DependencyProperty.UnsetValue;
                }
            }

            return value;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "We can't throw exception here because it's coercing method.")]
        private object CoerceText(object value)
        {
            string text = value as string;
            if (FindItemWithText(text) == DependencyProperty.UnsetValue)
            {
                if (!Items.OfType<object>().Any() || SelectedItem == null)
                {
                    return null;
                }
            }

            return text;
        }

        private void OnTextPathChanged()
        {
            EnsureOnlyOneTextBindingPath();
            InitializeTextRetriever();
            SelectItemWithText(Text);
        }

        private void OnTextBindingChanged()
        {
            EnsureOnlyOneTextBindingPath();
            InitializeTextRetriever();
            SelectItemWithText(Text);
        }

        private void OnSelectedValuePathChanged()
        {
            EnsureOnlyOneSelectedValueBindingPath();
            InitializeValueRetriever();
            SelectItemWithValue(SelectedValue);
        }

        private void OnSelectedValueBindingChanged()
        {
            EnsureOnlyOneSelectedValueBindingPath();
            InitializeValueRetriever();
            SelectItemWithValue(SelectedValue);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="FrameworkElement.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ChangeVisualState(true);
        }

        /// <summary>
        /// Changes the state of the visual.
        /// </summary>
        /// <param name="useTransitions">if set to <c>true</c> , use transitions.</param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            if (IsEnabled)
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", useTransitions);
            }

            if (IsFocused)
            {
                VisualStateManager.GoToState(this, "Focused", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Unfocused", useTransitions);
            }
        }

        /// <summary>
        /// Called when [is enabled changed].
        /// </summary>
        /// <param name="e"><see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
            ChangeVisualState(true);
        }

        /// <summary>
        /// Initializes the value retriever.
        /// </summary>
        protected virtual void InitializeValueRetriever()
        {
            ValueRetriever = new ValueRetriever(SelectedValuePath, SelectedValueBinding);
        }

        /// <summary>
        /// Initializes the text retriever.
        /// </summary>
        protected virtual void InitializeTextRetriever()
        {
            if (string.IsNullOrEmpty(TextPath) && TextBinding == null)
            {
                TextRetriever = new ValueRetriever(DisplayMemberPathInternal, TextBinding);
            }
            else
            {
                TextRetriever = new ValueRetriever(TextPath, TextBinding);
            }
        }

        private void EnsureOnlyOneSelectedValueBindingPath()
        {
            if (SelectedValueBinding != null && SelectedValuePath != null)
            {
                throw new InvalidOperationException("Cannot set both SelectedValueBinding and SelectedValuePath.");
            }
        }

        private void EnsureOnlyOneTextBindingPath()
        {
            if (TextBinding != null && TextPath != null)
            {
                throw new InvalidOperationException("Cannot set both TextBinding and TextPath.");
            }
        }

        private void OnItemsChanged(NotifyCollectionChangedAction action, IList newItems, IList oldItems)
        {
            UpdateItems(action, newItems, oldItems);
        }

        /// <summary>
        /// Updates the items.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="newItems">The new items.</param>
        /// <param name="oldItems">The old items.</param>
        protected virtual void UpdateItems(NotifyCollectionChangedAction action, IList newItems, IList oldItems)
        {

        }

        private void OnSelectedIndexChanged(int index)
        {
            var item = index > -1 ? Items[index] : null;
            PerformSelectionDepandOnCollectionView(item);
        }

        private void OnSelectedItemChanged(object item)
        {
            if (item != null)
            {
                cachedSelectedItem = null;
            }

            PerformSelectionDepandOnCollectionView(item);
        }

        private void PerformSelectionDepandOnCollectionView(object item)
        {
            ISelectorInteraction interaction = this;
            if (SelectionMode == SelectionMode.Single && !interaction.IsDefaultCollectionView)
            {
                interaction.MoveCurrentItemInCollectionView(item);
            }
            else
            {
                if (item == null)
                {
                    selectionHelper.DeselectItems(new object[] { item });
                }
                else
                {
                    selectionHelper.SelectItems(new object[] { item });
                }
            }
        }

        private void OnSelectedValueChanged(object value)
        {
            SelectItemWithValue(value);
        }

        private object SelectItemWithValue(object value)
        {
            var selectedItem = SelectedItem;
            if (!object.Equals(GetItemValue(selectedItem), value))
            {
                object matchingItem = FindItemWithValue(value);

                if (selectedItem != matchingItem)
                {
                    if (matchingItem == null)
                    {
                        selectionHelper.ClearSelection();
                    }
                    else
                    {
                        PerformSelectionDepandOnCollectionView(matchingItem);
                    }
                }

                return matchingItem;
            }

            return selectedItem;
        }

        private object SelectItemWithText(string text)
        {
            var selectedItem = SelectedItem;
            if (!object.Equals(GetItemText(selectedItem), text))
            {
                object matchingItem = FindItemWithText(text);

                if (selectedItem != matchingItem)
                {
                    if (matchingItem == null || matchingItem == DependencyProperty.UnsetValue)
                    {
                        selectionHelper.ClearSelection();
                    }
                    else
                    {
                        PerformSelectionDepandOnCollectionView(matchingItem);
                    }
                }

                return matchingItem;
            }

            return selectedItem;
        }

        private object FindItemWithValue(object value)
        {
            return ItemSearch.FindItem(itemValue =>
                Equals(itemValue, value),
                ValueRetriever);
        }

        private object FindItemWithText(string text)
        {
            return ItemSearch.FindItem(
                itemOrText => itemOrText != null && object.Equals(itemOrText.ToString(), text),
                TextRetriever) ?? DependencyProperty.UnsetValue;
        }

        private void SelectionHelperSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            using (new ActiveSelectionScope(SelectionHelper))
            {
                SelectContainers(e.AddedItems, true);
                SelectContainers(e.RemovedItems, false);

                UpdatePublicSelectionProperties();
            }

            OnSelectionChanged(e);
        }

        private void SelectContainers(IEnumerable enumerable, bool select)
        {
            // selecting item containers (ISelectorItem) instead of items, because
            // we can also select the empty, unmaterialized item (null)
            var containers = enumerable.OfType<object>()
                .Select(item => this.ContainerFromItemOrContainer(item))
                .Where(item => item != null)
                .ToList();

            foreach (var item in containers)
            {
                item.IsSelected = select;
            }
        }

        private void BindDisplayMemberPathProperties()
        {
            DependencyProperty target = DisplayMemberPathInternalProperty;
            BindingBase source = new Binding
            {
                Path = new PropertyPath("DisplayMemberPath"),
                Source = this
            };

            SetBinding(target, source);
        }

        private void OnDisplayMemberPathInternalChanged()
        {
            InitializeTextRetriever();
        }

        private void OnCollectionViewCurrentChanged(object sender, EventArgs e)
        {
            if (!((ICollectionView)sender).IsEmpty)
            {
                selectionHelper.SelectItems(new[] { (ItemsSource as ICollectionView).CurrentItem });
            }
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            OnIsEnabledChanged(e);
        }

        private void InitializeSelectionHelper()
        {
            if (SelectionHelper == null)
            {
                SelectionHelper = new SelectionHelper(() => CanPerformSelection(), this, selectionBehavior,
                SelectionHelperSelectionChanged);
            }
        }

        /// <summary>
        /// Gets whether the selection could be performed.
        /// </summary>
        /// <returns></returns>
        protected virtual bool CanPerformSelection()
        {
            var itemsPanel = ItemsControlExtensions.GetItemsPanel(this);

            return itemsPanel != null && !(itemsPanel is Grid);
        }

        /// <summary>
        /// Initializes the selection behavior.
        /// </summary>
        protected void InitializeSelectionBehavior()
        {
            selectionBehavior = GetSelectionBehavior();

            if (selectionHelper != null)
            {
                // selection helper exists if selection mode is changed after some time
                // reinitialize it in that case
                selectionHelper.UpdateSelectionBehavior(selectionBehavior);
            }
        }

        /// <summary>
        /// Gets the selection behavior.
        /// </summary>
        /// <returns>The selection behavior.</returns>
        protected virtual ISelectionBehavior/*!*/ GetSelectionBehavior()
        {
            if (IsReadOnlyInternal)
            {
                if (selectionBehavior is ReadOnlySelectionBehavior)
                {
                    return selectionBehavior;
                }

                selectionBehavior = new ReadOnlySelectionBehavior();
                return selectionBehavior;
            }
            switch (SelectionMode)
            {
                case SelectionMode.Extended:
                    if (selectionBehavior is ExtendedSelectionBehavior)
                    {
                        return selectionBehavior;
                    }

                    selectionBehavior = new ExtendedSelectionBehavior();
                    break;
                case SelectionMode.Multiple:
                    if (selectionBehavior is MultiSelectionBehavior)
                    {
                        return selectionBehavior;
                    }

                    selectionBehavior = new MultiSelectionBehavior();
                    break;
                case SelectionMode.Single:
                default:
                    if (selectionBehavior is SingleSelectionBehavior)
                    {
                        return selectionBehavior;
                    }

                    selectionBehavior = new SingleSelectionBehavior();
                    break;
            }

            return selectionBehavior;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            BindDisplayMemberPathProperties();
        }
    }
}

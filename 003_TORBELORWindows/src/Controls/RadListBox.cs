/*
 * Implements a selectable list control whose generated containers are always RadListBoxItem,
 * adding type-to-search, keyboard focus movement, swipe scrolling and drag-and-drop on top of the
 * inherited ListControl. The drag-and-drop dependency properties hold no logic of their own. Their
 * change callbacks forward each value to the RadListBoxDragDrop helper attached to the control.
 * The forwarding setters shown skip the call when no helper is attached yet, so setting
 * DragDropBehavior re-sends both visual providers and the template placeholder. Typed characters
 * go into the GenericTextSource owned by the AutocompleteBehavior built in the constructor, and
 * Backspace and Escape edit that same buffer. Focus moves through the FocusNavigation object,
 * while selection goes through the inherited SelectionHelper, which is also handed to item
 * containers that enter the Items collection directly.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;

using TORBELOR.Windows.Controls.DragDrop;
using TORBELOR.Windows.Controls.Internal;
using TORBELOR.Windows.Controls.Primitives;
using TORBELOR.Windows.DragDrop;
using TORBELOR.Windows.DragDrop.Behaviors;
using TORBELOR.Windows.Input.Touch;
using TORBELOR.Windows.Input.Touch.GestureHandlers;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Both parts are optional: LoadDropVisualPlaceholder does nothing when the placeholder is
    /// missing, and it also accepts a part named dragVisualPlaceholder.
    /// </summary>
    [TemplatePart(Name = DropVisualPlaceholderName, Type = typeof(FrameworkElement))]
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof(ScrollViewer))]
    public class RadListBox : ListControl
    {
        /// <summary>
        /// Used both in the TemplatePart attribute and in the GetTemplateChild lookup, so the two
        /// names cannot drift apart.
        /// </summary>
        private const string DropVisualPlaceholderName = "PART_DropVisualPlaceholder";
        /// <summary>
        /// Set once by the constructor and read by HandleKeyboardInput and GetFocusableContainer to
        /// find and move the focused container.
        /// </summary>
        private IFocusNavigation<ListItem> focusNavigation;

        #region Dependency properties definitions

        /// <summary>
        /// The default provider instance is created once in the metadata, so every RadListBox that
        /// never sets its own provider shares that one object.
        /// </summary>
        public static readonly DependencyProperty DropVisualProviderProperty =
            DependencyProperty.Register(
                "DropVisualProvider",
                typeof(IDropVisualProvider),
                typeof(RadListBox),
                new PropertyMetadata(new LinearDropVisualProvider(), OnDropVisualProviderChanged));

        /// <summary>
        /// Has no default, so it stays null until set; its callback is the only place that calls
        /// RadListBoxDragDrop.SetBehavior.
        /// </summary>
        public static readonly DependencyProperty DragDropBehaviorProperty =
            DependencyProperty.Register(
                "DragDropBehavior",
                typeof(ListBoxDragDropBehavior),
                typeof(RadListBox), new PropertyMetadata(OnDragDropBehaviorChanged));

        /// <summary>
        /// As with DropVisualProviderProperty, the default ScreenshotDragVisualProvider is a single
        /// instance shared by all controls that keep the default.
        /// </summary>
        public static readonly DependencyProperty DragVisualProviderProperty =
            DependencyProperty.Register(
                "DragVisualProvider", typeof(IDragVisualProvider),
                typeof(RadListBox),
                new PropertyMetadata(new ScreenshotDragVisualProvider(), OnDragVisualProviderChanged));

        public static readonly DependencyProperty DataConverterProperty =
            DependencyProperty.Register(
                "DataConverter", typeof(DataConverter), typeof(RadListBox), new PropertyMetadata(OnDataConverterChanged));

        internal static readonly RoutedEvent SelectionChangedWithClickEvent =
            EventManager.RegisterRoutedEvent(
                "SelectionChangedWithClick", RoutingStrategy.Bubble, typeof(EventHandler<RadRoutedEventArgs>), typeof(RadListBox));

        #endregion Dependency properties definitions

        static RadListBox()
        {
            // Makes the theme style keyed by RadListBox apply to this type, instead of the style
            // inherited from ListControl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadListBox), new FrameworkPropertyMetadata(typeof(RadListBox)));
        }

        public RadListBox()
        {
            // Assigned before anything else, because keyboard handling dereferences
            // FocusNavigation without a null check.
            this.FocusNavigation = new FocusNavigation<ListItem>();

            // The list itself is skipped when tabbing, so keyboard focus lands on its items rather
            // than on the control.
            this.IsTabStop = false;

            // TextSearchMode, ItemSearch and TextRetriever are copied once here; only
            // TextRetriever is kept in step afterwards, by InitializeTextRetriever. OnKeyDown and
            // OnTextInput cast TextSource back to GenericTextSource, so they assume it stays that
            // type.
            AutocompleteBehavior = new AutocompleteBehavior()
            {
                TextSource = new GenericTextSource(),
                TextSearchMode = this.TextSearchMode,
                ItemSearch = this.ItemSearch,
                TextRetriever = this.TextRetriever
            };

            //License verification
            TORBELORLicense.Verify(this);
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes 
        /// (such as a rebuilding layout pass) call ApplyTemplate. 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The base call must come first, because GetTemplateChild in LoadDropVisualPlaceholder
            // only finds parts once the template is applied.
            base.OnApplyTemplate();

            LoadDropVisualPlaceholder();

            RegisterTouch();
        }

        /// <summary>
        /// Registers the OnScreenTouchable controls that will be handled by the global handler.
        /// </summary>
        protected virtual void RegisterTouch()
        {
            // Create the touchable element used by the touch and gesture handlers.
            var selectElement = new ListBoxTouchableElement(this);

            // Create a touch handler to connect together the elements and gesture handlers.
            var touchHandlersController = TouchHandlersController.CreateTouchHandlersController(selectElement);

            // The swipe handler works on the same touchable element as the controller, so a finger
            // drag scrolls this list.
            var swipeToScrollHandler = new SwipeToScrollWithInertiaHandler(selectElement);

            // The controller, the element and the swipe handler are combined into one
            // TouchHandler, which must be added to the controller's Handlers before it takes part.
            var touchHandler = new TouchHandler(touchHandlersController, selectElement, null, swipeToScrollHandler);

            touchHandlersController.Handlers.Add(touchHandler);
        }

        protected override bool IsItemSelectable(object item)
        {
            FrameworkElement container = ItemContainerGenerator.ContainerFromItem(item) as FrameworkElement;

            // Returns true when the item has no generated container. Otherwise the item is judged
            // by its container's IsEnabled value, whether generated or the item itself.
            return container == null || container.IsEnabled;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base initialization and sets the default style key through StyleManager
            // in addition to the static DefaultStyleKey override.
            StyleManager.SetDefaultStyleKey(this, typeof(RadListBox));
        }

        public IDropVisualProvider DropVisualProvider
        {
            get
            {
                return (IDropVisualProvider)GetValue(DropVisualProviderProperty);
            }
            set
            {
                SetValue(DropVisualProviderProperty, value);
            }
        }

        public ListBoxDragDropBehavior DragDropBehavior
        {
            get
            {
                return (ListBoxDragDropBehavior)GetValue(DragDropBehaviorProperty);
            }
            set
            {
                SetValue(DragDropBehaviorProperty, value);
            }
        }

        public IDragVisualProvider DragVisualProvider
        {
            get
            {
                return (IDragVisualProvider)GetValue(DragVisualProviderProperty);
            }
            set
            {
                SetValue(DragVisualProviderProperty, value);
            }
        }

        public DataConverter DataConverter
        {
            get
            {
                return (DataConverter)GetValue(DataConverterProperty);
            }
            set
            {
                SetValue(DataConverterProperty, value);
            }
        }

        /// <summary>
        /// A null CanKeyboardNavigationSelectItems means keyboard navigation selects items; only an
        /// explicit false turns that off.
        /// </summary>
        internal override bool CanKeyboardNavigationSelectItemsInternal
        {
            get
            {
                if (CanKeyboardNavigationSelectItems.HasValue)
                {
                    return CanKeyboardNavigationSelectItems.Value;
                }
                else
                {
                    return true;
                }
            }
        }

        internal IFocusNavigation<ListItem> FocusNavigation
        {
            get
            {
                return this.focusNavigation;
            }
            set
            {
                // Assigning the same instance again is a no-op.
                if (this.focusNavigation != value)
                {
                    this.focusNavigation = value;
                }
            }
        }

        protected override System.Windows.DependencyObject GetContainerForItemOverride()
        {
            // Every generated container is a RadListBoxItem. UpdateItems and the drag-drop
            // helper's FindDraggedItem and FindDropTarget look for exactly this type.
            return new RadListBoxItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            this.UpdateAllowDrag(element);
        }

        [Obsolete("This method is never called so it will be removed.")]
        protected virtual void OnIsReadOnlyChanged()
        {
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The base handles the key first. The buffer is then edited only when text search is
            // on and something has already been typed; otherwise Backspace and Escape stay
            // unhandled.
            base.OnKeyDown(e);

            var source = AutocompleteBehavior.TextSource as GenericTextSource;

            if (IsTextSearchEnabled && !string.IsNullOrEmpty(source.Text))
            {
                switch (e.Key)
                {
                    case Key.Back:
                        source.Backspace();
                        e.Handled = true;
                        break;
                    case Key.Escape:
                        source.Clear();
                        e.Handled = true;
                        break;
                }
            }
        }

        protected override bool HandleKeyboardInput(Key key)
        {
            // Only Ctrl-modified keys or Multiple selection mode take the path below. Everything
            // else, including plain arrows in Single or Extended mode, goes to the base handling.
            if (!KeyboardModifiers.IsControlDown && this.SelectionMode != System.Windows.Controls.SelectionMode.Multiple)
            {
                return base.HandleKeyboardInput(key);
            }

            ListItem itemToFocus = null;

            switch (key)
            {
                case Key.Space:
                    // Space uses the currently focused container and passes it to SelectionHelper
                    // with SelectionMouseState.Left; nothing happens when no container has focus.
                    itemToFocus = this.FocusNavigation.GetCurrentFocusedContainer(this);

                    if (itemToFocus != null)
                    {
                        this.SelectionHelper.UpdateSelectionOnUserInteraction(itemToFocus, SelectionMouseState.Left);
                    }
                    break;
                case Key.Up:
                    // Moves focus one index up from the focused container without changing
                    // selection; GetFocusableContainer returns null at index 0 or when focus
                    // cannot move.
                    itemToFocus = this.GetFocusableContainer(this.FocusNavigation.GetCurrentFocusedContainer(this), -1) as ListItem;
                    break;
                case Key.Down:
                    itemToFocus = this.GetFocusableContainer(this.FocusNavigation.GetCurrentFocusedContainer(this), 1) as ListItem;
                    break;
                case Key.PageUp:
                    // The target index is computed from the focused index, and focus moves to it;
                    // nothing moves when no container has focus. This case returns true at once, so
                    // BringIntoView below is skipped and the key counts as handled either way.
                    itemToFocus = this.FocusNavigation.GetCurrentFocusedContainer(this);
                    if (itemToFocus != null)
                    {
                        int delta = PanelHelper.GetPageUpIndex(this.ItemContainerGenerator.IndexFromContainer(itemToFocus));
                        itemToFocus = this.GetFocusableContainer(delta, 0) as ListItem;
                    }
                    return true;
                case Key.PageDown:
                    itemToFocus = this.FocusNavigation.GetCurrentFocusedContainer(this);
                    if (itemToFocus != null)
                    {
                        int delta2 = PanelHelper.GetPageDownIndex(this.ItemContainerGenerator.IndexFromContainer(itemToFocus));
                        itemToFocus = this.GetFocusableContainer(delta2, 0) as ListItem;
                    }
                    return true;
                case Key.Home:
                    // Home and End leave itemToFocus null, so after scrolling and focusing the
                    // first or last item the method still returns false.
                    if (this.Items.Count > 0)
                    {
                        this.ScrollIntoView(0);
                        this.FocusItem(this.Items.GetItemAt(0));
                    }
                    break;
                case Key.End:
                    if (this.Items.Count > 0)
                    {
                        this.ScrollIntoView(this.Items.Count - 1);
                        this.FocusItem(this.Items.GetItemAt(this.Items.Count - 1));
                    }
                    break;
            }

            // Focus has already moved inside GetFocusableContainer; this only scrolls the newly
            // focused container fully into view.
            if (itemToFocus != null)
            {
                itemToFocus.BringIntoView();
            }

            // Reports the key as handled only when a container actually received focus.
            return itemToFocus != null;
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            // The empty-text check guards e.Text[0]. Only the first character of a composition
            // reaches the buffer: for "ab", only 'a' is added. The base OnTextInput is never
            // called from here.
            if (!string.IsNullOrEmpty(e.Text) && IsTextSearchEnabled)
            {
                (this.AutocompleteBehavior.TextSource as GenericTextSource).Char(e.Text[0]);
                e.Handled = true;
            }
        }

        protected override void InitializeTextRetriever()
        {
            // Keeps the behavior's retriever equal to the one the base just rebuilt. The null
            // check covers calls that happen before the constructor has assigned
            // AutocompleteBehavior.
            base.InitializeTextRetriever();
            if (AutocompleteBehavior != null)
            {
                AutocompleteBehavior.TextRetriever = TextRetriever;
            }
        }

        /// <summary>
        /// Gets the model item as item.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <returns>
        /// The item representing the data object in the list.
        /// </returns>
        public override object GetDataItem(UIElement container)
        {
            object item = ItemContainerGenerator.ItemFromContainer(container);
            // ItemFromContainer returns DependencyProperty.UnsetValue for an element the generator
            // did not create. An element that is its own container is then returned as its own
            // data item.
            if (item == DependencyProperty.UnsetValue && IsItemItsOwnContainerOverride(container))
            {
                return container;
            }
            return item;
        }

        protected override void UpdateItems(NotifyCollectionChangedAction action, System.Collections.IList newItems, System.Collections.IList oldItems)
        {
            base.UpdateItems(action, newItems, oldItems);
            // These are the added entries of Items. A RadListBoxItem placed directly in Items gets
            // no helper from container generation, so it is attached here. One already marked
            // IsSelected, for example from markup, is registered with SelectionHelper so the
            // selection state matches.
            if (newItems != null)
            {
                foreach (object container in newItems)
                {
                    RadListBoxItem item = container as RadListBoxItem;
                    if (item != null
                         && item.SelectionHelper == null)
                    {
                        item.SelectionHelper = this.SelectionHelper;
                        if (item.IsSelected)
                        {
                            item.SelectionHelper.UpdateSelection(item, item.IsSelected);
                        }
                    }
                }
            }

            // On removal, removed RadListBoxItems without a helper are re-attached and their state
            // is recorded. Every removed entry is then deselected and cleared as the selection
            // anchor.
            if (action == NotifyCollectionChangedAction.Remove && oldItems != null)
            {
                List<RadListBoxItem> asListBoxItems = oldItems.OfType<RadListBoxItem>().ToList();
                if (asListBoxItems.Count > 0)
                {
                    foreach (RadListBoxItem item in asListBoxItems)
                    {
                        if (item != null && item.SelectionHelper == null)
                        {
                            item.SelectionHelper = this.SelectionHelper;
                            item.SelectionHelper.UpdateSelection(item, item.IsSelected);
                        }
                    }
                }
                this.SelectionHelper.DeselectItems(oldItems);
                this.SelectionHelper.TryClearAnchor(oldItems);
            }
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadListBoxAutomationPeer(this);
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
        }

        private static void OnDropVisualProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The drop, drag and data-converter callbacks all forward the new value to the
            // attached helper through RadListBoxDragDrop.
            RadListBoxDragDrop.SetDropVisualProvider(d, (IDropVisualProvider)e.NewValue);
        }

        private static void OnDragVisualProviderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadListBoxDragDrop.SetDragVisualProvider(d, (IDragVisualProvider)e.NewValue);
        }

        private static void OnDataConverterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadListBoxDragDrop.SetDataConverter(d, (DataConverter)e.NewValue);
        }

        private static void OnDragDropBehaviorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // SetBehavior comes first. The two provider calls that follow re-send values that may
            // have been set before a helper was attached, since SetDropVisualProvider does nothing
            // without one.
            RadListBoxDragDrop.SetBehavior(d, (ListBoxDragDropBehavior)e.NewValue);

            RadListBoxDragDrop.SetDropVisualProvider(d, ((RadListBox)d).DropVisualProvider);
            RadListBoxDragDrop.SetDragVisualProvider(d, ((RadListBox)d).DragVisualProvider);

            RadListBox listBox = d as RadListBox;

            if (listBox != null)
            {
                // Re-sends the placeholder to the helper. This only has an effect when the
                // template has already been applied.
                listBox.LoadDropVisualPlaceholder();

                // Items generated later get AllowDrag in PrepareContainerForItemOverride.
                foreach (DependencyObject container in listBox.GetContainers<DependencyObject>())
                {
                    listBox.UpdateAllowDrag(container);
                }
            }
        }

        /// <summary>
        /// Drags start from the items: the helper's DragInitialize handler finds the dragged item
        /// from the element with AllowDrag, so each item allows dragging while a DragDropBehavior
        /// is set and drops the local value otherwise.
        /// </summary>
        private void UpdateAllowDrag(DependencyObject container)
        {
            if (this.DragDropBehavior != null)
            {
                DragDropManager.SetAllowDrag(container, true);
            }
            else
            {
                container.ClearValue(DragDropManager.AllowDragProperty);
            }
        }

        /// <summary>
        /// Called from both OnApplyTemplate and OnDragDropBehaviorChanged, because the placeholder
        /// reaches the helper only when both the template part and the helper exist, in whichever
        /// order they appear.
        /// </summary>
        private void LoadDropVisualPlaceholder()
        {
            // The second search is here to support the old API
            ContentPresenter dropVisualPlaceholder =
                this.GetTemplateChild(DropVisualPlaceholderName) as ContentPresenter ??
                this.GetTemplateChild("dragVisualPlaceholder") as ContentPresenter;

            if (dropVisualPlaceholder != null)
            {
                RadListBoxDragDrop.SetDropVisualPlaceholder(this, dropVisualPlaceholder);
            }
        }

        private DependencyObject GetFocusableContainer(ListItem from, int increment)
        {
            if (from == null)
            {
                return null;
            }

            // IndexFromContainer returns -1 for an element the generator does not know. With
            // increment 1 this then targets index 0.
            int indexFrom = this.ItemContainerGenerator.IndexFromContainer(from);

            return this.GetFocusableContainer(indexFrom, increment);
        }

        private DependencyObject GetFocusableContainer(int startIndex, int increment)
        {
            // Example: focused index 4 with Up gives 3; focused index 0 with Up gives -1 and
            // returns null. No upper bound is checked here, so an index past the end yields no
            // container and null.
            int destinationIndex = startIndex + increment;
            if (destinationIndex < 0)
            {
                return null;
            }

            // Scrolls before looking up the container. ContainerFromIndex returns null for an
            // index whose container has not been generated.
            this.ScrollIntoView(destinationIndex);

            UIElement destinationElement = this.ItemContainerGenerator.ContainerFromIndex(destinationIndex) as UIElement;
            // Returns the container only when FocusNavigation reports that focus moved to it.
            if (destinationElement != null && this.FocusNavigation.MoveFocusToElement(destinationElement))
            {
                return destinationElement;
            }

            return null;
        }

        /// <summary>
        /// Provides access to internal RadListBox members.
        /// </summary>
        internal class InternalListBoxPartAccessor
        {
            /// <summary>
            /// The listbox whoose members we want to access.
            /// </summary>
            private RadListBox listbox;

            #region CurrentText

            /// <summary>
            /// Reads and writes the autocomplete text directly, bypassing the keyboard handlers.
            /// </summary>
            public string CurrentText
            {
                get
                {
                    return listbox.AutocompleteBehavior.CurrentText;
                }
                set
                {
                    listbox.AutocompleteBehavior.SetCurrentText(value);
                }
            }

            #endregion

            #region TextSource

            /// <summary>
            /// OnKeyDown and OnTextInput cast this source to GenericTextSource, so a replacement of
            /// another type leaves those handlers with a null source.
            /// </summary>
            public ITextSource TextSource
            {
                get
                {
                    return listbox.AutocompleteBehavior.TextSource;
                }
                set
                {
                    listbox.AutocompleteBehavior.TextSource = value;
                }
            }

            #endregion

            #region Constructor
            public InternalListBoxPartAccessor(RadListBox listbox)
            {
                this.listbox = listbox;
            }
            #endregion

            #region Selection

            /// <summary>
            /// Selects the given items in the listbox.
            /// </summary>
            public void SelectItems(object[] items)
            {
                listbox.SelectionHelper.SelectItems(items);
            }

            /// <summary>
            /// Deselects the given items in the listbox.
            /// </summary>
            public void DeselectItems(object[] items)
            {
                listbox.SelectionHelper.DeselectItems(items);
            }

            /// <summary>
            /// Adds the given items to the selection. If the listbox is not in Multiple or Extended selection mode, this method will do nothing.
            /// </summary>
            public void AddToSelection(object[] items)
            {
                listbox.SelectionHelper.AddToSelection(items);
            }

            #endregion
        }

        /// <summary>
        /// Adds setters for the drop visual provider and placeholder. Each one reads the helper
        /// stored under HelperProperty on the element and does nothing when no
        /// RadListBoxDragDropHelper is attached.
        /// </summary>
        public class RadListBoxDragDrop : DragDrop<RadListBoxDragDropHelper, ListBoxDragDropBehavior, DragDropState>
        {
            public static void SetDropVisualProvider(DependencyObject obj, IDropVisualProvider dropVisualProvider)
            {
                RadListBoxDragDropHelper helper = obj.GetValue(HelperProperty) as RadListBoxDragDropHelper;

                if (helper != null)
                {
                    helper.SetDropVisualProvider(dropVisualProvider);
                }
            }

            public static void SetDropVisualPlaceholder(DependencyObject obj, ContentPresenter dropVisualPlaceholder)
            {
                RadListBoxDragDropHelper helper = obj.GetValue(HelperProperty) as RadListBoxDragDropHelper;

                if (helper != null)
                {
                    helper.SetDropVisualPlaceholder(dropVisualPlaceholder);
                }
            }
        }
    }
}

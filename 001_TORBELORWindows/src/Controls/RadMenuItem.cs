using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using PopupPlacement = System.Windows.Controls.Primitives.PlacementMode;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// An entry of a RadMenu or a RadContextMenu: a header with icon, check mark and input gesture text that runs its
    /// Command when clicked and shows its own items in a submenu popup (PART_Popup of the template).
    /// </summary>
    [TemplatePart(Name = "PART_Popup", Type = typeof(Popup))]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(RadMenuItem))]
    public class RadMenuItem : HeaderedItemsControl, ICommandSource
    {
        /// <summary>Identifies the Click routed event.</summary>
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadMenuItem));

        /// <summary>Identifies the Command dependency property.</summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(RadMenuItem), new PropertyMetadata(null, OnCommandChanged));

        /// <summary>Identifies the CommandParameter dependency property.</summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(RadMenuItem), new PropertyMetadata(null, OnCommandParameterChanged));

        /// <summary>Identifies the CommandTarget dependency property.</summary>
        public static readonly DependencyProperty CommandTargetProperty =
            DependencyProperty.Register("CommandTarget", typeof(IInputElement), typeof(RadMenuItem), new PropertyMetadata(null));

        /// <summary>Identifies the DropDownHeight dependency property.</summary>
        public static readonly DependencyProperty DropDownHeightProperty =
            DependencyProperty.Register("DropDownHeight", typeof(double), typeof(RadMenuItem), new PropertyMetadata(double.NaN));

        /// <summary>Identifies the DropDownWidth dependency property.</summary>
        public static readonly DependencyProperty DropDownWidthProperty =
            DependencyProperty.Register("DropDownWidth", typeof(double), typeof(RadMenuItem), new PropertyMetadata(double.NaN));

        /// <summary>Identifies the DropDownPlacement dependency property.</summary>
        public static readonly DependencyProperty DropDownPlacementProperty =
            DependencyProperty.Register("DropDownPlacement", typeof(MenuPlacementMode), typeof(RadMenuItem), new PropertyMetadata(MenuPlacementMode.Auto));

        /// <summary>Identifies the Icon dependency property.</summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(object), typeof(RadMenuItem), new PropertyMetadata(null));

        /// <summary>Identifies the IconColumnWidth dependency property.</summary>
        public static readonly DependencyProperty IconColumnWidthProperty =
            MenuBase.IconColumnWidthProperty.AddOwner(typeof(RadMenuItem),
                new FrameworkPropertyMetadata(24d, FrameworkPropertyMetadataOptions.Inherits, null, OnCoerceIconColumnWidth));

        /// <summary>Identifies the InputGestureText dependency property.</summary>
        public static readonly DependencyProperty InputGestureTextProperty =
            DependencyProperty.Register("InputGestureText", typeof(string), typeof(RadMenuItem), new PropertyMetadata(string.Empty));

        /// <summary>Identifies the IsCheckable dependency property.</summary>
        public static readonly DependencyProperty IsCheckableProperty =
            DependencyProperty.Register("IsCheckable", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false));

        /// <summary>Identifies the IsChecked dependency property.</summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(RadMenuItem),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnVisualStatePropertyChanged));

        private static readonly DependencyPropertyKey IsCurrentPropertyKey =
            DependencyProperty.RegisterReadOnly("IsCurrent", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false));

        /// <summary>Identifies the IsCurrent dependency property.</summary>
        public static readonly DependencyProperty IsCurrentProperty = IsCurrentPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey IsHighlightedPropertyKey =
            DependencyProperty.RegisterReadOnly("IsHighlighted", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false, OnVisualStatePropertyChanged));

        /// <summary>Identifies the IsHighlighted dependency property.</summary>
        public static readonly DependencyProperty IsHighlightedProperty = IsHighlightedPropertyKey.DependencyProperty;

        /// <summary>Identifies the IsSeparator dependency property.</summary>
        public static readonly DependencyProperty IsSeparatorProperty =
            DependencyProperty.Register("IsSeparator", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false, OnIsSeparatorChanged));

        /// <summary>Identifies the IsSubmenuOpen dependency property.</summary>
        public static readonly DependencyProperty IsSubmenuOpenProperty =
            DependencyProperty.Register("IsSubmenuOpen", typeof(bool), typeof(RadMenuItem),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsSubmenuOpenChanged, OnCoerceIsSubmenuOpen));

        private static readonly DependencyPropertyKey IsSuspendingPopupAnimationPropertyKey =
            DependencyProperty.RegisterReadOnly("IsSuspendingPopupAnimation", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false));

        /// <summary>Identifies the IsSuspendingPopupAnimation dependency property.</summary>
        public static readonly DependencyProperty IsSuspendingPopupAnimationProperty = IsSuspendingPopupAnimationPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey RolePropertyKey =
            DependencyProperty.RegisterReadOnly("Role", typeof(MenuItemRole), typeof(RadMenuItem), new PropertyMetadata(MenuItemRole.TopLevelItem));

        /// <summary>Identifies the Role dependency property.</summary>
        public static readonly DependencyProperty RoleProperty = RolePropertyKey.DependencyProperty;

        /// <summary>Identifies the StaysOpenOnClick dependency property.</summary>
        public static readonly DependencyProperty StaysOpenOnClickProperty =
            DependencyProperty.Register("StaysOpenOnClick", typeof(bool), typeof(RadMenuItem), new PropertyMetadata(false));

        // The BoolField flags of a menu, set by RadContextMenu while it opens.
        private static readonly DependencyProperty BoolFieldsProperty =
            DependencyProperty.RegisterAttached("BoolFields", typeof(BoolField), typeof(RadMenuItem), new PropertyMetadata((BoolField)0));

        private Popup popup;
        private DependencyObject currentSelection;
        private DispatcherTimer timer;
        private EventHandler canExecuteChangedHandler;
        private bool canExecute = true;

        static RadMenuItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadMenuItem), new FrameworkPropertyMetadata(typeof(RadMenuItem)));
        }

        /// <summary>
        /// Initializes a new instance of the RadMenuItem class.
        /// </summary>
        public RadMenuItem()
        {
            IsEnabledChanged += (s, e) => ChangeVisualState(true);
        }

        /// <summary>
        /// Flags that a menu's items read while handling the mouse.
        /// </summary>
        [Flags]
        internal enum BoolField
        {
            /// <summary>The items take no mouse input (the menu is just opening).</summary>
            IgnoreMouseEvents = 1,

            /// <summary>A mouse move over an item that is not highlighted counts as the mouse entering it.</summary>
            MouseEnterOnMouseMove = 2,
        }

        /// <summary>Occurs when the item is clicked.</summary>
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        /// <summary>Gets or sets the command that runs when the item is clicked.</summary>
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>Gets or sets the parameter handed to the Command.</summary>
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>Gets or sets the element a routed Command runs on (the item itself when null).</summary>
        public IInputElement CommandTarget
        {
            get { return (IInputElement)GetValue(CommandTargetProperty); }
            set { SetValue(CommandTargetProperty, value); }
        }

        /// <summary>Gets or sets the height of the submenu.</summary>
        public double DropDownHeight
        {
            get { return (double)GetValue(DropDownHeightProperty); }
            set { SetValue(DropDownHeightProperty, value); }
        }

        /// <summary>Gets or sets the width of the submenu.</summary>
        public double DropDownWidth
        {
            get { return (double)GetValue(DropDownWidthProperty); }
            set { SetValue(DropDownWidthProperty, value); }
        }

        /// <summary>Gets or sets on which side of the item the submenu opens; Auto is below a top-level item of a horizontal menu, else to the right.</summary>
        public MenuPlacementMode DropDownPlacement
        {
            get { return (MenuPlacementMode)GetValue(DropDownPlacementProperty); }
            set { SetValue(DropDownPlacementProperty, value); }
        }

        /// <summary>Gets or sets the icon shown in the icon column.</summary>
        public object Icon
        {
            get { return GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        /// <summary>Gets or sets the width of the icon column.</summary>
        public double IconColumnWidth
        {
            get { return (double)GetValue(IconColumnWidthProperty); }
            set { SetValue(IconColumnWidthProperty, value); }
        }

        /// <summary>Gets or sets the shortcut text shown beside the header.</summary>
        public string InputGestureText
        {
            get { return (string)GetValue(InputGestureTextProperty); }
            set { SetValue(InputGestureTextProperty, value); }
        }

        /// <summary>Gets or sets whether a click toggles IsChecked.</summary>
        public bool IsCheckable
        {
            get { return (bool)GetValue(IsCheckableProperty); }
            set { SetValue(IsCheckableProperty, value); }
        }

        /// <summary>Gets or sets whether the item is checked.</summary>
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set { SetValue(IsCheckedProperty, value); }
        }

        /// <summary>Gets whether the item is the current item of its menu or submenu.</summary>
        public bool IsCurrent
        {
            get { return (bool)GetValue(IsCurrentProperty); }
        }

        /// <summary>Gets whether the item is highlighted.</summary>
        public bool IsHighlighted
        {
            get { return (bool)GetValue(IsHighlightedProperty); }
        }

        /// <summary>Gets or sets whether the item is a separator line.</summary>
        public bool IsSeparator
        {
            get { return (bool)GetValue(IsSeparatorProperty); }
            set { SetValue(IsSeparatorProperty, value); }
        }

        /// <summary>Gets or sets whether the submenu is open.</summary>
        public bool IsSubmenuOpen
        {
            get { return (bool)GetValue(IsSubmenuOpenProperty); }
            set { SetValue(IsSubmenuOpenProperty, value); }
        }

        /// <summary>Gets whether the submenu opens without animation (the mouse moved over from another open top-level item).</summary>
        public bool IsSuspendingPopupAnimation
        {
            get { return (bool)GetValue(IsSuspendingPopupAnimationProperty); }
        }

        /// <summary>Gets the role of the item, from its place in the menu and whether it has items.</summary>
        public MenuItemRole Role
        {
            get { return (MenuItemRole)GetValue(RoleProperty); }
        }

        /// <summary>Gets or sets whether the menu stays open when the item is clicked.</summary>
        public bool StaysOpenOnClick
        {
            get { return (bool)GetValue(StaysOpenOnClickProperty); }
            set { SetValue(StaysOpenOnClickProperty, value); }
        }

        /// <summary>The RadMenu or RadContextMenu the item belongs to.</summary>
        internal MenuBase Menu
        {
            get
            {
                ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(this);
                RadMenuItem parentItem = owner as RadMenuItem;
                return parentItem != null ? parentItem.Menu : owner as MenuBase;
            }
        }

        /// <summary>The item whose submenu holds this item; null for the items of the menu itself.</summary>
        internal RadMenuItem ParentItem
        {
            get { return ItemsControl.ItemsControlFromItemContainer(this) as RadMenuItem; }
        }

        internal bool IsSelectable
        {
            get { return IsEnabled && Visibility == Visibility.Visible && !IsSeparator; }
        }

        internal static void SetBoolField(DependencyObject element, BoolField field, bool value)
        {
            BoolField fields = (BoolField)element.GetValue(BoolFieldsProperty);
            element.SetValue(BoolFieldsProperty, value ? fields | field : fields & ~field);
        }

        internal static bool GetBoolField(DependencyObject element, BoolField field)
        {
            return element != null && ((BoolField)element.GetValue(BoolFieldsProperty) & field) == field;
        }

        /// <summary>
        /// Returns the item of the menu itself that <paramref name="item"/> lies under (the item itself if it is one).
        /// </summary>
        internal static RadMenuItem GetTopLevelItem(RadMenuItem item)
        {
            while (item != null && item.ParentItem != null)
            {
                item = item.ParentItem;
            }
            return item;
        }

        internal static FocusNavigationDirection KeyToTraversalDirection(Key key)
        {
            switch (key)
            {
                case Key.Left:
                    return FocusNavigationDirection.Left;
                case Key.Right:
                    return FocusNavigationDirection.Right;
                case Key.Up:
                    return FocusNavigationDirection.Up;
                case Key.Down:
                    return FocusNavigationDirection.Down;
                default:
                    return (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next;
            }
        }

        /// <summary>
        /// Focuses an element, or the first focusable element inside it when it cannot take the focus itself.
        /// </summary>
        internal static bool FocusElement(UIElement element)
        {
            if (element == null)
            {
                return false;
            }
            return element.Focusable ? element.Focus() : element.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            popup = GetTemplateChild("PART_Popup") as Popup;
            ChangeVisualState(false);
        }

        /// <summary>
        /// Closes the submenu and the submenus inside it.
        /// </summary>
        internal void CloseMenu()
        {
            StopTimer();
            if (IsSubmenuOpen)
            {
                SetCurrentValue(IsSubmenuOpenProperty, false);
            }
        }

        /// <summary>
        /// Opens the submenu of an item that has one; <paramref name="selectFirst"/> makes its first item current once it shows.
        /// </summary>
        internal void OpenSubmenu(bool selectFirst)
        {
            if (!HasItems || popup == null)
            {
                return;
            }

            SetCurrentValue(IsSubmenuOpenProperty, true);
            if (selectFirst)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
                {
                    if (IsSubmenuOpen)
                    {
                        NavigateToIndex(0, 1);
                    }
                }));
            }
        }

        /// <summary>
        /// Handles a key at this item: the focused item itself, or the item whose open submenu holds the focus.
        /// Left and Right are meant in the flow direction (OnKeyDown swaps them under right-to-left flow).
        /// </summary>
        internal bool ProcessKey(Key key)
        {
            bool isDirection = key == Key.Left || key == Key.Right || key == Key.Up || key == Key.Down || key == Key.Tab;
            if (IsSubmenuOpen && !IsKeyboardFocused)
            {
                // The key comes from the submenu.
                if (key == Key.Escape)
                {
                    CloseMenu();
                    Focus();
                    return true;
                }

                if (isDirection)
                {
                    NavigateTo(KeyToTraversalDirection(key), currentSelection as RadMenuItem);
                    return true;
                }
                return false;
            }

            MenuItemRole role = Role;
            RadMenu menu = Menu as RadMenu;
            bool horizontal = menu != null && menu.Orientation == Orientation.Horizontal;
            switch (key)
            {
                case Key.Enter:
                case Key.Space:
                    if (!IsKeyboardFocused || role == MenuItemRole.Separator)
                    {
                        return false;
                    }

                    if (role == MenuItemRole.TopLevelHeader || role == MenuItemRole.SubmenuHeader)
                    {
                        BecomeCurrent();
                        OpenSubmenu(true);
                    }
                    else
                    {
                        OnClick();
                    }
                    return true;
                case Key.Escape:
                    if (IsSubmenuOpen)
                    {
                        CloseMenu();
                        return true;
                    }
                    return false;
                case Key.Right:
                    if (role == MenuItemRole.SubmenuHeader || (role == MenuItemRole.TopLevelHeader && !horizontal))
                    {
                        OpenSubmenu(true);
                        return true;
                    }
                    break;
                case Key.Down:
                    if (role == MenuItemRole.TopLevelHeader && horizontal)
                    {
                        OpenSubmenu(true);
                        return true;
                    }
                    break;
            }

            RadMenuItem parentItem = ParentItem;
            if (isDirection && parentItem != null)
            {
                parentItem.NavigateTo(KeyToTraversalDirection(key), this);
                return true;
            }

            // The items of the menu itself leave the rest to the menu.
            return false;
        }

        /// <summary>
        /// Makes the item at <paramref name="index"/> of the submenu current, or the next one that can be in steps of
        /// <paramref name="direction"/>; false when none can up to the end of the items.
        /// </summary>
        internal bool NavigateToIndex(int index, int direction)
        {
            for (; index >= 0 && index < Items.Count; index += direction)
            {
                UIElement container = ItemContainerGenerator.ContainerFromIndex(index) as UIElement;
                RadMenuItem menuItem = container as RadMenuItem;
                bool selectable = menuItem != null ? menuItem.IsSelectable : container != null && container.Focusable && container.IsEnabled;
                if (selectable && SetCurrentSelection(container))
                {
                    return true;
                }
            }
            return false;
        }

        internal void GoToState(bool useTransitions, string stateName)
        {
            VisualStateManager.GoToState(this, stateName, useTransitions);
        }

        /// <summary>
        /// Works out the role of the item and the values that depend on its place in the menu.
        /// </summary>
        internal void UpdateRole()
        {
            MenuItemRole role;
            if (IsSeparator)
            {
                role = MenuItemRole.Separator;
            }
            else if (ItemsControl.ItemsControlFromItemContainer(this) is RadMenu)
            {
                role = HasItems ? MenuItemRole.TopLevelHeader : MenuItemRole.TopLevelItem;
            }
            else
            {
                role = HasItems ? MenuItemRole.SubmenuHeader : MenuItemRole.SubmenuItem;
            }

            SetValue(RolePropertyKey, role);
            CoerceValue(IconColumnWidthProperty);
            CoerceValue(IsSubmenuOpenProperty);
            ChangeVisualState(false);
        }

        internal void SetIsCurrent(bool value)
        {
            SetValue(IsCurrentPropertyKey, value);
            SetValue(IsHighlightedPropertyKey, value);
            if (!value)
            {
                CloseMenu();
            }
        }

        internal virtual void SetDefaultStyleKeyOverride()
        {
            this.SetDefaultStyleKey<RadMenuItem>();
        }

        /// <summary>
        /// Makes <paramref name="element"/> (an item container of the submenu) the current one and focuses it.
        /// </summary>
        internal virtual bool SetCurrentSelection(DependencyObject element)
        {
            ChangeCurrent(element);
            return FocusElement(element as UIElement);
        }

        /// <summary>
        /// Moves from <paramref name="menuItem"/>, an item of this item's submenu, in <paramref name="direction"/>:
        /// up and down within the submenu (wrapping round), left closes the submenu, and left and right on the
        /// submenus of a horizontal menu's items go to the neighbouring top-level item.
        /// </summary>
        internal virtual void NavigateTo(FocusNavigationDirection direction, RadMenuItem menuItem)
        {
            int index = menuItem == null ? -1 : ItemContainerGenerator.IndexFromContainer(menuItem);
            RadMenuItem topLevelItem = GetTopLevelItem(this);
            RadMenu menu = topLevelItem.Menu as RadMenu;
            bool horizontalTopLevel = menu != null && menu.Orientation == Orientation.Horizontal && topLevelItem.Role == MenuItemRole.TopLevelHeader;
            switch (direction)
            {
                case FocusNavigationDirection.Down:
                case FocusNavigationDirection.Next:
                    if (!NavigateToIndex(index + 1, 1))
                    {
                        NavigateToIndex(0, 1);
                    }
                    break;
                case FocusNavigationDirection.Up:
                case FocusNavigationDirection.Previous:
                    if (!NavigateToIndex(index - 1, -1))
                    {
                        NavigateToIndex(Items.Count - 1, -1);
                    }
                    break;
                case FocusNavigationDirection.Left:
                    if (horizontalTopLevel && topLevelItem == this)
                    {
                        NavigateTopLevel(menu, -1);
                    }
                    else
                    {
                        CloseMenu();
                        Focus();
                    }
                    break;
                case FocusNavigationDirection.Right:
                    if (horizontalTopLevel && menu.CurrentSelection != null)
                    {
                        NavigateTopLevel(menu, 1);
                    }
                    break;
            }
        }

        internal virtual object CoerceIconColumnWidth(double baseValue)
        {
            return baseValue;
        }

        /// <summary>
        /// Changes the visual state of the item: CommonStates Normal, Highlighted or Disabled, and CheckStates.
        /// </summary>
        protected internal virtual void ChangeVisualState(bool useTransitions)
        {
            GoToState(useTransitions, !IsEnabled ? "Disabled" : IsHighlighted ? "Highlighted" : "Normal");
            GoToState(useTransitions, IsChecked ? "Checked" : "Unchecked");
        }

        protected virtual bool IsItemItsOwnContainerProtected(object item)
        {
            return item is RadMenuItem;
        }

        /// <summary>
        /// Raises Click, toggles IsChecked of a checkable item, runs the Command and then closes the menu unless StaysOpenOnClick.
        /// </summary>
        protected virtual void OnClick()
        {
            if (IsCheckable)
            {
                SetCurrentValue(IsCheckedProperty, !IsChecked);
            }

            RaiseEvent(new RadRoutedEventArgs(ClickEvent, this));
            ExecuteCommand();

            MenuBase menu = Menu;
            if (!StaysOpenOnClick && menu != null)
            {
                menu.CloseAll();
            }
        }

        protected override bool IsEnabledCore
        {
            get { return base.IsEnabledCore && canExecute; }
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            SetDefaultStyleKeyOverride();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return IsItemItsOwnContainerProtected(item);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadMenuItem();
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            RadMenuItem menuItem = element as RadMenuItem;
            if (menuItem != null)
            {
                menuItem.UpdateRole();
            }
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            UpdateRole();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Key key = e.Key;
            if (FlowDirection == FlowDirection.RightToLeft && (key == Key.Left || key == Key.Right))
            {
                key = key == Key.Left ? Key.Right : Key.Left;
            }

            if (!e.Handled && ProcessKey(key))
            {
                e.Handled = true;
            }
        }

        protected override void OnAccessKey(AccessKeyEventArgs e)
        {
            base.OnAccessKey(e);
            if (Role == MenuItemRole.TopLevelHeader || Role == MenuItemRole.SubmenuHeader)
            {
                BecomeCurrent();
                OpenSubmenu(true);
            }
            else if (Role != MenuItemRole.Separator)
            {
                OnClick();
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (!GetBoolField(Menu, BoolField.IgnoreMouseEvents))
            {
                HandleMouseEnter();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // An item that was under the mouse when its menu opened gets no MouseEnter; the first move stands for it.
            if (!IsHighlighted && IsMouseOverHeader(e) && GetBoolField(Menu, BoolField.MouseEnterOnMouseMove))
            {
                HandleMouseEnter();
            }
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (IsSeparator)
            {
                return;
            }

            StopTimer();
            if (!IsSubmenuOpen)
            {
                SetValue(IsHighlightedPropertyKey, false);
                return;
            }

            RadMenu menu = Menu as RadMenu;
            if (Role == MenuItemRole.TopLevelHeader && menu != null && !menu.ClickToOpen)
            {
                StartTimer(menu.TopLevelHideDelay, () =>
                {
                    if (!IsMouseOver)
                    {
                        menu.CloseAll();
                    }
                });
            }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (e.Handled || IsSeparator || !IsMouseOverHeader(e) || GetBoolField(Menu, BoolField.IgnoreMouseEvents))
            {
                return;
            }

            MenuBase menu = Menu;
            if (Role == MenuItemRole.TopLevelHeader)
            {
                if (IsSubmenuOpen)
                {
                    menu.CloseAll();
                }
                else
                {
                    menu.CurrentSelection = this;
                    Focus();
                    OpenSubmenu(false);
                }
            }
            else if (Role == MenuItemRole.SubmenuHeader)
            {
                BecomeCurrent();
                OpenSubmenu(false);
            }
            e.Handled = true;
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (e.Handled || IsSeparator || !IsMouseOverHeader(e) || GetBoolField(Menu, BoolField.IgnoreMouseEvents))
            {
                return;
            }

            if (Role == MenuItemRole.TopLevelItem || Role == MenuItemRole.SubmenuItem)
            {
                OnClick();
            }
            e.Handled = true;
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadMenuItemAutomationPeer(this);
        }

        private static void NavigateTopLevel(RadMenu menu, int direction)
        {
            int index = menu.CurrentSelection == null ? 0 : menu.Items.IndexOf(MenuBase.GetItemOrContainerFromContainer(menu.CurrentSelection));
            menu.MenuNavigate(index + direction, direction, true);
        }

        private static object OnCoerceIconColumnWidth(DependencyObject d, object baseValue)
        {
            return ((RadMenuItem)d).CoerceIconColumnWidth((double)baseValue);
        }

        private static object OnCoerceIsSubmenuOpen(DependencyObject d, object baseValue)
        {
            RadMenuItem item = (RadMenuItem)d;
            return (bool)baseValue && item.HasItems && !item.IsSeparator;
        }

        private static void OnIsSubmenuOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadMenuItem item = (RadMenuItem)d;
            if ((bool)e.NewValue)
            {
                item.OnSubmenuOpened();
            }
            else
            {
                item.OnSubmenuClosed();
            }
            item.ChangeVisualState(true);
        }

        private static void OnIsSeparatorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadMenuItem)d).UpdateRole();
        }

        private static void OnVisualStatePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadMenuItem)d).ChangeVisualState(true);
        }

        private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadMenuItem item = (RadMenuItem)d;
            ICommand oldCommand = e.OldValue as ICommand;
            ICommand newCommand = e.NewValue as ICommand;
            if (item.canExecuteChangedHandler == null)
            {
                // Kept in a field: RoutedCommand holds its CanExecuteChanged handlers weakly.
                item.canExecuteChangedHandler = (s, args) => item.UpdateCanExecute();
            }

            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= item.canExecuteChangedHandler;
            }

            if (newCommand != null)
            {
                newCommand.CanExecuteChanged += item.canExecuteChangedHandler;
            }
            item.UpdateCanExecute();
        }

        private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadMenuItem)d).UpdateCanExecute();
        }

        private void UpdateCanExecute()
        {
            ICommand command = Command;
            RoutedCommand routedCommand = command as RoutedCommand;
            bool value = command == null
                || (routedCommand != null ? routedCommand.CanExecute(CommandParameter, CommandTarget ?? this) : command.CanExecute(CommandParameter));
            if (value != canExecute)
            {
                canExecute = value;
                CoerceValue(IsEnabledProperty);
            }
        }

        private void ExecuteCommand()
        {
            ICommand command = Command;
            if (command == null)
            {
                return;
            }

            object parameter = CommandParameter;
            RoutedCommand routedCommand = command as RoutedCommand;
            if (routedCommand != null)
            {
                IInputElement target = CommandTarget ?? this;
                if (routedCommand.CanExecute(parameter, target))
                {
                    routedCommand.Execute(parameter, target);
                }
            }
            else if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        private void OnSubmenuOpened()
        {
            StopTimer();
            BecomeCurrent();
            MenuBase menu = Menu;
            if (menu != null)
            {
                menu.EnterMenuMode();
            }

            if (popup != null)
            {
                popup.Placement = GetDropDownPlacement();
            }
        }

        private void OnSubmenuClosed()
        {
            StopTimer();
            foreach (object item in Items)
            {
                RadMenuItem container = ItemContainerGenerator.ContainerFromItem(item) as RadMenuItem;
                if (container != null)
                {
                    container.CloseMenu();
                }
            }

            ChangeCurrent(null);
            SetValue(IsSuspendingPopupAnimationPropertyKey, false);
            if (IsKeyboardFocusWithin && !IsKeyboardFocused)
            {
                Focus();
            }
        }

        private PopupPlacement GetDropDownPlacement()
        {
            switch (DropDownPlacement)
            {
                case MenuPlacementMode.Left:
                    return PopupPlacement.Left;
                case MenuPlacementMode.Top:
                    return PopupPlacement.Top;
                case MenuPlacementMode.Right:
                    return PopupPlacement.Right;
                case MenuPlacementMode.Bottom:
                    return PopupPlacement.Bottom;
                default:
                    RadMenu menu = Menu as RadMenu;
                    return Role == MenuItemRole.TopLevelHeader && menu != null && menu.Orientation == Orientation.Horizontal
                        ? PopupPlacement.Bottom : PopupPlacement.Right;
            }
        }

        /// <summary>
        /// Makes the item the current one of its submenu or menu, without moving the focus.
        /// </summary>
        private void BecomeCurrent()
        {
            RadMenuItem parentItem = ParentItem;
            if (parentItem != null)
            {
                parentItem.ChangeCurrent(this);
                return;
            }

            MenuBase menu = Menu;
            if (menu != null)
            {
                menu.CurrentSelection = this;
            }
        }

        private void ChangeCurrent(DependencyObject element)
        {
            if (currentSelection != element)
            {
                RadMenuItem oldItem = currentSelection as RadMenuItem;
                currentSelection = element;
                if (oldItem != null)
                {
                    oldItem.SetIsCurrent(false);
                }
            }

            RadMenuItem newItem = element as RadMenuItem;
            if (newItem != null)
            {
                newItem.SetIsCurrent(true);
            }
        }

        private void HandleMouseEnter()
        {
            if (IsSeparator)
            {
                return;
            }

            StopTimer();
            MenuItemRole role = Role;
            if (role == MenuItemRole.TopLevelHeader || role == MenuItemRole.TopLevelItem)
            {
                RadMenu menu = Menu as RadMenu;
                if (menu == null)
                {
                    return;
                }

                RadMenuItem current = menu.CurrentSelection;
                if (current != null && current != this && current.IsSubmenuOpen)
                {
                    // An open drop-down follows the mouse along the menu.
                    menu.CurrentSelection = this;
                    Focus();
                    if (role == MenuItemRole.TopLevelHeader)
                    {
                        SetValue(IsSuspendingPopupAnimationPropertyKey, true);
                        StartTimer(menu.WaitForTopLevelHeaderHideDuration ? menu.TopLevelHideDelay : TimeSpan.Zero, () => OpenSubmenu(false));
                    }
                }
                else
                {
                    SetValue(IsHighlightedPropertyKey, true);
                    if (role == MenuItemRole.TopLevelHeader && !IsSubmenuOpen && !menu.ClickToOpen)
                    {
                        StartTimer(menu.TopLevelShowDelay, () =>
                        {
                            menu.CurrentSelection = this;
                            Focus();
                            OpenSubmenu(false);
                        });
                    }
                }
                return;
            }

            BecomeCurrent();
            Focus();
            if (role == MenuItemRole.SubmenuHeader && !IsSubmenuOpen)
            {
                StartTimer(TimeSpan.FromMilliseconds(System.Windows.SystemParameters.MenuShowDelay), () => OpenSubmenu(false));
            }
        }

        /// <summary>
        /// Whether the mouse event is over the item itself rather than inside its submenu.
        /// </summary>
        private bool IsMouseOverHeader(MouseEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            return popup == null || source == null || !MenuBase.IsDescendant(popup, source);
        }

        private void StartTimer(TimeSpan delay, Action action)
        {
            StopTimer();
            if (delay <= TimeSpan.Zero)
            {
                action();
                return;
            }

            timer = new DispatcherTimer(DispatcherPriority.Normal, Dispatcher) { Interval = delay };
            timer.Tick += (s, e) =>
            {
                StopTimer();
                action();
            };
            timer.Start();
        }

        private void StopTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer = null;
            }
        }
    }
}

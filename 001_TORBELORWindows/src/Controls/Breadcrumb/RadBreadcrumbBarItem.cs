using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Controls.Commands;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls.Breadcrumb
{
    /// <summary>
    /// Represents an item shown in <see cref="RadBreadcrumbBar" /> or <see cref="RadBreadcrumb" /> control.
    /// </summary>
    [ThemableAttribute]
    public class RadBreadcrumbBarItem : HeaderedItemsControl, IThemable
    {
        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.IsPopupOpen" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsPopupOpenProperty =
            DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false, OnIsPopupOpenPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.SelectedItem" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(RadBreadcrumbBarItem), new PropertyMetadata(null, OnSelectedItemPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.TextModePath" />.
        /// </summary>
        public static readonly DependencyProperty TextModePathProperty =
            DependencyProperty.Register("TextModePath", typeof(string), typeof(RadBreadcrumbBarItem), new PropertyMetadata(string.Empty, OnTextModePathPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.DropDownHeader" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderProperty =
            DependencyProperty.Register("DropDownHeader", typeof(object), typeof(RadBreadcrumbBarItem), null);

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.DropDownHeaderTemplate" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty DropDownHeaderTemplateProperty =
            DependencyProperty.Register("DropDownHeaderTemplate", typeof(DataTemplate), typeof(RadBreadcrumbBarItem), null);

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.Image" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(ImageSource), typeof(RadBreadcrumbBarItem), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.IsLinearMode" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLinearModeProperty =
            DependencyProperty.Register("IsLinearMode", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false, OnIsLinearModePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.IsIconVisible" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsIconVisibleProperty =
            DependencyProperty.Register("IsIconVisible", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.Type" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
            DependencyProperty.Register("Type", typeof(RadBreadcrumbItemType), typeof(RadBreadcrumbBarItem), new PropertyMetadata(RadBreadcrumbItemType.BarItem, OnTypePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.IsOverflow" /> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty IsOverflowProperty =
            DependencyProperty.Register("IsOverflow", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false, UpdateVisualStatesOnPropertyChange));

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.IsButtonPartHidden" /> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty IsButtonPartHiddenProperty =
            DependencyProperty.Register("IsButtonPartHidden", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false, UpdateVisualStatesOnPropertyChange));

        /// <summary>
        /// Identifies the Internal <see cref="RadBreadcrumbBarItem.IsSelected" /> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false, UpdateVisualStatesOnPropertyChange));

        /// <summary>
        /// Identifies the Internal <see cref="RadBreadcrumbBarItem.ShouldHighlight" /> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty ShouldHighlightProperty =
            DependencyProperty.Register("ShouldHighlight", typeof(bool), typeof(RadBreadcrumbBarItem), new PropertyMetadata(false, UpdateVisualStatesOnPropertyChange));

        private static readonly DependencyPropertyKey SplitButtonStylePropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("SplitButtonStyle", typeof(Style), typeof(RadBreadcrumbBarItem), null);

        private const string DefaultImagePath = "Image";

        /// <summary>
        /// Identifies the <see cref="RadBreadcrumbBarItem.SplitButtonStyle" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SplitButtonStyleProperty = SplitButtonStylePropertyKey.DependencyProperty;

        private RadSplitButton splitButton;

        static RadBreadcrumbBarItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RadBreadcrumbBarItem), new FrameworkPropertyMetadata(typeof(RadBreadcrumbBarItem)));

            CommandManager.RegisterClassCommandBinding(typeof(RadBreadcrumbBarItem), new CommandBinding(RadBreadcrumbCommands.ClearSelectedItem, OnClearSelectedItemChange, OnCanClearSelectedItemChange));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadBreadcrumbBarItem" /> class.
        /// </summary>
        public RadBreadcrumbBarItem()
            : base()
        {
            TORBELORLicense.Verify(this);

            AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(HandleKeyDown), true);

            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadBreadcrumbBarItem" /> class.
        /// </summary>
        /// <param name="type">The type of the item.</param>
        /// <param name="parentBreadcrumb">The parent breadcrumb.</param>
        public RadBreadcrumbBarItem(RadBreadcrumbItemType type, RadBreadcrumb parentBreadcrumb)
            : this()
        {
            ParentBreadcrumb = parentBreadcrumb;
            Type = type;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current item is selected. This is an internal property and should not be used
        /// directly.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the item should be highlighted.
        /// </summary>
        /// <remarks>
        /// This is an internal property and should not be used directly.
        /// </remarks>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldHighlight
        {
            get { return (bool)GetValue(ShouldHighlightProperty); }
            set { SetValue(ShouldHighlightProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the button part of the current item is hidden. This is an internal property and should not be used
        /// directly.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsButtonPartHidden
        {
            get { return (bool)GetValue(IsButtonPartHiddenProperty); }
            set { SetValue(IsButtonPartHiddenProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current item is one of the
        /// overflow items. This is an internal property and should not be used
        /// directly.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsOverflow
        {
            get { return (bool)GetValue(IsOverflowProperty); }
            set { SetValue(IsOverflowProperty, value); }
        }

        /// <summary>Gets or sets the type of the current item.</summary>
        public RadBreadcrumbItemType Type
        {
            get { return (RadBreadcrumbItemType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Icon should be visible on deafult/non-custom item templates.
        /// This is an internal property and should not be used directly.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsIconVisible
        {
            get { return (bool)GetValue(IsIconVisibleProperty); }
            set { SetValue(IsIconVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the default linear mode is used to display the item.
        /// </summary>
        public bool IsLinearMode
        {
            get { return (bool)GetValue(IsLinearModeProperty); }
            set { SetValue(IsLinearModeProperty, value); }
        }

        /// <summary>
        /// Gets the Style for the SplitButton part of the item. This style is read-only and set through the parent <see cref="RadBreadcrumb" />.
        /// </summary>
        public Style SplitButtonStyle
        {
            get { return (Style)GetValue(SplitButtonStyleProperty); }
            set { SetValue(SplitButtonStylePropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the Header of the dropdown item.
        /// </summary>
        public object DropDownHeader
        {
            get { return GetValue(DropDownHeaderProperty); }
            set { SetValue(DropDownHeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the DataTemplate of the dropdown item Header.
        /// </summary>
        public DataTemplate DropDownHeaderTemplate
        {
            get { return (DataTemplate)GetValue(DropDownHeaderTemplateProperty); }
            set { SetValue(DropDownHeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image that is shown in the default item template.
        /// </summary>
        public ImageSource Image
        {
            get { return (ImageSource)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>Gets or sets the Text mode path is used to keep track of the path to a <see cref="RadBreadcrumbBarItem" />.</summary>
        public string TextModePath
        {
            get { return (string)GetValue(TextModePathProperty); }
            set { SetValue(TextModePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected item of the current <see cref="RadBreadcrumbBarItem" />.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current item's popup should open.
        /// </summary>
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }

        internal RadBreadcrumbBar ParentBreadcrumbBar { get; set; }

        internal RadBreadcrumb ParentBreadcrumb { get; set; }

        internal string FullPath { get; set; }

        internal RadBreadcrumbBarItem ParentBreadcrumbBarItem { get; set; }

        /// <summary>
        /// Builds the visual tree for the <see cref="RadBreadcrumbBarItem" /> when a new template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            UpdateVisualStates();

            GetTemplateChildren();

            if (ParentBreadcrumb == null || ParentBreadcrumb.SplitButtonStyle == null || ParentBreadcrumbBar == null || this == ParentBreadcrumbBar.OverflowItem)
            {
                return;
            }

            SplitButtonStyle = ParentBreadcrumb.SplitButtonStyle;
        }

        /// <summary>
        /// Returns the string representation of the object.
        /// </summary>
        /// <returns>A string that represents the value of this instance.</returns>
        public override string ToString()
        {
            return Convert.ToString(Header, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Internally called.
        /// </summary>
        public void ResetTheme()
        {
            SetDefaultStyleKey();
        }

        internal void ChangeSelection(RadBreadcrumbBarItem newContainer)
        {
            var val = ItemContainerGenerator.ItemFromContainer(newContainer);

            if (SelectedItem == val)
            {
                if (ParentBreadcrumbBar.ItemContainerGenerator.ContainerFromItem(val) is RadBreadcrumbBarItem parentContainer)
                {
                    parentContainer.SelectedItem = null;
                }
            }
            else
            {
                SelectedItem = val;
            }

            IsPopupOpen = false;
        }

        internal void VerifyType(RadBreadcrumbItemType newValue)
        {
            if (ParentBreadcrumb == null)
            {
                return;
            }

            if (newValue == RadBreadcrumbItemType.BarItem)
            {
                Template = ParentBreadcrumb.BarItemControlTemplate;
            }
            else
            {
                if (ReadLocalValue(DropDownHeaderProperty) == DependencyProperty.UnsetValue &&
                    GetBindingExpression(DropDownHeaderProperty) == null)
                {
                    DropDownHeader = Header;

                    DropDownHeaderTemplate = HeaderTemplate;
                }

                Template = ParentBreadcrumb.DropDownItemControlTemplate;
            }
        }

        internal virtual void SetDefaultStyleKey()
        {
            DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(RadBreadcrumbBarItem));
        }

        /// <summary>
        /// Raises the Initialized event. This method is invoked whenever IsInitialized is set to true internally.
        /// </summary>
        /// <param name="e">Arguments to pass to the routed event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(RadBreadcrumbBarItem));
        }

        /// <summary>
        /// When implemented in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer" /> subclass to associate with the derived <see cref="T:System.Windows.Controls.Primitives.HeaderedItemsControl" /> subclass.
        /// </summary>
        /// <returns>
        /// The class-specific subclass of <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadBreadcrumbBarItemAutomationPeer(this);
        }

        /// <summary>
        /// Creates or identifies the element that is used to display the given item.
        /// </summary>
        /// <returns>The element that is used to display the given item.</returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadBreadcrumbBarItem();
        }

        /// <summary>
        /// Determines if the specified item is (or is eligible to be) its own container.
        /// </summary>
        /// <param name="item">The item to check.</param>
        /// <returns>true if the item is (or is eligible to be) its own container, otherwise, false.</returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RadBreadcrumbBarItem;
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.UIElement.GotFocus" /> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> that contains the event data.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            ShouldHighlight = true;
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.UIElement.LostFocus" /> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs" /> that contains the event data.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ShouldHighlight = false;
        }

        /// <summary>
        /// Called before the <see cref="M:System.Windows.Controls.ItemContainerGenerator.GenerateNext(System.Boolean@)" /> method has returned a <see cref="T:System.Windows.Controls.ContentPresenter" />. This method is invoked only when the system is not employing virtualization.
        /// </summary>
        /// <param name="element">The item's container element.</param>
        /// <param name="item">The <see cref="P:System.Windows.Controls.ContentControl.Content" /> for the given container.</param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);

            if (!(element is RadBreadcrumbBarItem bcItem))
            {
                return;
            }

            SetBindings(item, bcItem);

            if (item is string || item is ValueType || (IsOverflow && item is RadBreadcrumbItem))
            {
                // prevent data template from being handed down
                bcItem.HeaderTemplate = null;
            }

            bcItem.IsSelected = SelectedItem == item;
            bcItem.ParentBreadcrumb = ParentBreadcrumb;
            bcItem.IsIconVisible = ParentBreadcrumb.IsIconVisible;
            bcItem.Type = RadBreadcrumbItemType.DropDownItem;
            bcItem.ParentBreadcrumbBarItem = this;
        }

        /// <summary>
        /// Undoes the effects of the <see cref="M:System.Windows.Controls.ItemsControl.PrepareContainerForItemOverride(System.Windows.DependencyObject,System.Object)" /> method.
        /// </summary>
        /// <param name="element">The container element.</param>
        /// <param name="item">The item.</param>
        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            base.ClearContainerForItemOverride(element, item);

            if (!(element is RadBreadcrumbBarItem bcItem))
            {
                return;
            }

            if (!(bcItem.Header is RadBreadcrumbItem headerItem))
            {
                return;
            }

            if (!(headerItem.DropDownHeader is FrameworkElement arrowPath))
            {
                return;
            }

            var arrowIcon = arrowPath.ParentOfType<ContentPresenter>();

            if (arrowIcon == null)
            {
                return;
            }

            arrowIcon.Content = null;
        }

        /// <summary>
        /// Is called when the <see cref="P:System.Windows.Controls.ItemsControl.Items" /> property of a <see cref="T:System.Windows.Controls.ItemsControl" /> changes.
        /// </summary>
        /// <param name="e">The data for the event.</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldItems[0] == SelectedItem)
            {
                // If the SelectedItem is removed from the items collection, solve with binding issues which lead to crash.
                SelectedItem = null;
            }

            UpdateVisualStates();
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Input.Mouse.MouseMove" /> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseEventArgs" /> that contains the event data.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (Type != RadBreadcrumbItemType.DropDownItem)
            {
                return;
            }

            if (ParentBreadcrumb != null)
            {
                if (ParentBreadcrumbBarItem != null)
                {
                    RadBreadcrumb.RemoveHighlights(from RadBreadcrumbBarItem container in ParentBreadcrumbBarItem.GetContainers<RadBreadcrumbBarItem>() where container != this select container);
                }

                if (ParentBreadcrumb.HistoryItems.Contains(this))
                {
                    RadBreadcrumb.RemoveHighlights(from object container in ParentBreadcrumb.HistoryItems where container != this select container as RadBreadcrumbBarItem);
                }

                if (ParentBreadcrumb.AutocompleteItems.Contains(this))
                {
                    RadBreadcrumb.RemoveHighlights(from object container in ParentBreadcrumb.AutocompleteItems where container != this select container as RadBreadcrumbBarItem);
                }
            }

            ShouldHighlight = true;
        }

        /// <summary>   Invoked when an unhandled mouse leave event.  </summary>

        /// <param name="e">    The event data. </param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Input.Mouse.MouseLeftButtonDown" /> attached event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.Input.MouseButtonEventArgs" /> that contains the event data.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (Type != RadBreadcrumbItemType.DropDownItem || ParentBreadcrumbBarItem == null)
            {
                return;
            }

            ParentBreadcrumbBarItem.ChangeSelection(this);
        }

        /// <summary>Occurs when the SelectedItem property is changed.</summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSelectedItemChanged(object oldValue, object newValue)
        {
            if (ParentBreadcrumbBar == null ||
                (newValue != null && !Items.Contains(newValue)))
            {
                return;
            }

            IsPopupOpen = false;

            if (this == ParentBreadcrumbBar.OverflowItem)
            {
                RadBreadcrumbBarItem newContainer = null;

                if (newValue != null)
                {
                    newContainer = ParentBreadcrumbBar.ItemContainerGenerator.ContainerFromItem(newValue) as RadBreadcrumbBarItem;
                }

                if (newContainer != null)
                {
                    newContainer.SelectedItem = null;
                }
            }
            else
            {
                if (ParentBreadcrumbBar.OverflowItem != null)
                {
                    ParentBreadcrumbBar.SafelyRemoveItemFromOverflow(oldValue);
                }

                if (oldValue != null)
                {
                    if (ItemContainerGenerator.ContainerFromItem(oldValue) is RadBreadcrumbBarItem oldContainer)
                    {
                        oldContainer.IsSelected = false;
                    }

                    if (ParentBreadcrumbBar.ItemContainerGenerator.ContainerFromItem(oldValue) is RadBreadcrumbBarItem parentContainer)
                    {
                        ParentBreadcrumb.AddItemToHistory(parentContainer);
                    }

                    ClearBreadcrumbItems(oldValue);
                }

                if (!ParentBreadcrumbBar.IsClearingItems)
                {
                    ParentBreadcrumb.AddItemToHistory(this);

                    if (newValue != null)
                    {
                        ParentBreadcrumbBar.Items.Add(newValue);

                        if (!ParentBreadcrumb.IsInternalSelection)
                        {
                            ParentBreadcrumb.SetCurrentItem(newValue);
                        }

                        if (ItemContainerGenerator.ContainerFromItem(newValue) is RadBreadcrumbBarItem newContainer)
                        {
                            newContainer.IsSelected = true;
                        }
                    }
                    else if (this != ParentBreadcrumbBar.OverflowItem && !ParentBreadcrumb.IsInternalSelection)
                    {
                        ParentBreadcrumb.SetCurrentItem(ParentBreadcrumbBar.ItemContainerGenerator.ItemFromContainer(this));
                    }
                }
            }

            if (ParentBreadcrumbBar == null)
            {
                return;
            }

            ParentBreadcrumbBar.CheckForOverflow(ParentBreadcrumbBar.ActualWidth);
        }

        protected virtual void OnTextModePathChanged(string oldValue, string newValue)
        {
            if (ParentBreadcrumb == null || string.IsNullOrEmpty(newValue))
            {
                return;
            }

            ParentBreadcrumb.UpdatePathOnItemPathChange(oldValue, newValue);

            ParentBreadcrumb.UpdateItemsPathOnItemPathChange(oldValue, newValue);
        }

        /// <summary>
        /// Raises the IsPopupOpenChanged event. Marked as virtual to support correct behavior in derived classes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnIsPopupOpenChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                Focus();
                return;
            }

            if (ParentBreadcrumb == null)
            {
                return;
            }

            Dispatcher.BeginInvoke(new Action(() =>
            {
                RadBreadcrumb.RemoveHighlights(this.GetContainers<RadBreadcrumbBarItem>());
            }));
        }

        /// <summary>
        /// Raises the IsLinearMode DependencyProperty.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnIsLinearModeChanged(bool oldValue, bool newValue)
        {
            UpdateVisualStates();
        }

        /// <summary>
        /// Raises the Type DependencyProperty.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnTypeChanged(RadBreadcrumbItemType oldValue, RadBreadcrumbItemType newValue)
        {
            VerifyType(newValue);
        }

        /// <summary>
        /// Handles the key down event for the current item.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1502:AvoidExcessiveComplexity",
            Justification = "This is what the logic determines to get highlighted item.")]
        protected virtual void HandleKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Return:
                    if (!IsPopupOpen)
                    {
                        if (!e.Handled)
                        {
                            OnClearSelectedItemChange(this, null);
                        }
                    }
                    else
                    {
                        var container = this.GetContainers<RadBreadcrumbBarItem>().Where(bi => bi != null && bi.ShouldHighlight).FirstOrDefault();
                        if (container != null)
                        {
                            ChangeSelection(container);
                        }
                        else
                        {
                            IsPopupOpen = false;
                        }
                    }

                    e.Handled = true;
                    break;
                case Key.Escape:
                    IsPopupOpen = false;
                    e.Handled = true;
                    break;

                case Key.Left:
                case Key.Right:
                    HandleArrowLeftAndRight(e.Key);
                    e.Handled = true;
                    break;
                case Key.Up:
                case Key.Down:
                    HandleArrowUpAndDown(e.Key);
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Raises the IsPopupOpen DependencyProperty.
        /// </summary>
        /// <param name="d">The dependency property.</param>
        /// <param name="e">The arguments.</param>
        private static void OnIsPopupOpenPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RadBreadcrumbBarItem;
            var newValue = (bool)e.NewValue;
            var oldValue = (bool)e.OldValue;

            if (control == null)
            {
                return;
            }

            control.OnIsPopupOpenChanged(oldValue, newValue);
        }

        /// <summary>
        /// Raises the SelectedItem DependencyProperty.
        /// </summary>
        /// <param name="d">The dependency property.</param>
        /// <param name="e">The arguments.</param>
        private static void OnSelectedItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RadBreadcrumbBarItem;
            var newValue = e.NewValue;
            var oldValue = e.OldValue;

            if (control == null)
            {
                return;
            }

            control.OnSelectedItemChanged(oldValue, newValue);
        }

        private static void OnTextModePathPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RadBreadcrumbBarItem;
            var newValue = (string)e.NewValue;
            var oldValue = (string)e.OldValue;

            if (control == null)
            {
                return;
            }

            control.OnTextModePathChanged(oldValue, newValue);
        }

        /// <summary>
        /// Raises the IsLinearMode DependencyProperty.
        /// </summary>
        /// <param name="d">The dependency property.</param>
        /// <param name="e">The arguments.</param>
        private static void OnIsLinearModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RadBreadcrumbBarItem;
            var newValue = (bool)e.NewValue;
            var oldValue = (bool)e.OldValue;

            if (control == null)
            {
                return;
            }

            control.OnIsLinearModeChanged(oldValue, newValue);
        }

        /// <summary>
        /// Raises the Type DependencyProperty.
        /// </summary>
        /// <param name="d">The dependency property.</param>
        /// <param name="e">The arguments.</param>
        private static void OnTypePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RadBreadcrumbBarItem;
            var newValue = (RadBreadcrumbItemType)e.NewValue;
            var oldValue = (RadBreadcrumbItemType)e.OldValue;

            if (control == null)
            {
                return;
            }

            control.OnTypeChanged(oldValue, newValue);
        }

        /// <summary>
        /// Updates the visual states.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void UpdateVisualStatesOnPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as RadBreadcrumbBarItem;
            if (control == null)
            {
                return;
            }

            control.UpdateVisualStates();
        }

        /// <summary>
        /// Determines whether the clear selected item command can be executed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CanExecuteRoutedEventArgs"/> instance containing the event data.</param>
        private static void OnCanClearSelectedItemChange(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Clear selected item of visual element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private static void OnClearSelectedItemChange(object sender, ExecutedRoutedEventArgs e)
        {
            if (!(sender is RadBreadcrumbBarItem visualElement))
            {
                return;
            }

            visualElement.SelectedItem = null;
            visualElement.Focus();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (splitButton == null)
            {
                return;
            }

            // Removing splitButton Content to prevent memory leaks.
            if (!(splitButton.Content is RadBreadcrumbItem item))
            {
                return;
            }

            if (!(item.Header is FrameworkElement arrowPath))
            {
                return;
            }

            var arrowIcon = arrowPath.ParentOfType<ContentPresenter>();

            if (arrowIcon == null)
            {
                return;
            }

            arrowIcon.Content = null;
        }

        private void ClearBreadcrumbItems(object item)
        {
            if (!(ParentBreadcrumbBar.ItemContainerGenerator.ContainerFromItem(item) is RadBreadcrumbBarItem container))
            {
                return;
            }

            var clearingItems = ParentBreadcrumbBar.IsClearingItems;
            ParentBreadcrumbBar.IsClearingItems = true;

            container.SelectedItem = null;
            if (this != ParentBreadcrumbBar.OverflowItem)
            {
                ParentBreadcrumbBar.Items.Remove(item);
            }

            if (clearingItems)
            {
                return;
            }

            ParentBreadcrumbBar.IsClearingItems = false;
        }

        private void UpdateVisualStates()
        {
            if (Type == RadBreadcrumbItemType.BarItem)
            {
                if (splitButton != null)
                {
                    if (ShouldHighlight)
                    {
                        VisualStateManager.GoToState(splitButton, "Focused", false);
                    }
                    else
                    {
                        VisualStateManager.GoToState(splitButton, "Unfocused", false);
                    }
                }

                if (IsButtonPartHidden)
                {
                    VisualStateManager.GoToState(this, "ButtonPartHiden", false);
                }

                if (IsOverflow)
                {
                    VisualStateManager.GoToState(this, "OverflowButton", false);
                }

                if (ParentBreadcrumb == null)
                {
                    return;
                }

                if (IsButtonPartHidden && (IsLinearMode || !HasItems))
                {
                    VisualStateManager.GoToState(this, "SplitButtonHiden", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "SplitButtonVisible", false);
                }

                if (!IsLinearMode && HasItems)
                {
                    VisualStateManager.GoToState(this, "HasItems", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "NoItems", false);
                }
            }
            else
            {
                if (ShouldHighlight)
                {
                    VisualStateManager.GoToState(this, "MouseEnter", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "MouseLeave", false);
                }

                if (IsSelected)
                {
                    VisualStateManager.GoToState(this, "Select", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "UnSelect", false);
                }
            }
        }

        private void SetBindings(object item, RadBreadcrumbBarItem container)
        {
            if (!(item is RadBreadcrumbBarItem) && !(item is RadBreadcrumbItem))
            {
                if (ParentBreadcrumb.ImagePath == null)
                {
                    return;
                }

                container.SetBinding(ImageProperty, new Binding(ParentBreadcrumb.ImagePath) { Source = item });
            }
            else
            {
                container.SetBinding(ImageProperty, new Binding(DefaultImagePath) { Source = item });
            }
        }

        private void GetTemplateChildren()
        {
            if (splitButton != null)
            {
                splitButton.Loaded -= SplitButton_Loaded;
            }

            splitButton = GetTemplateChild("SplitButton") as RadSplitButton;

            if (splitButton == null)
            {
                return;
            }

            splitButton.Loaded += SplitButton_Loaded;
        }

        private void SplitButton_Loaded(object sender, RoutedEventArgs e)
        {
            if (splitButton == null)
            {
                return;
            }

            splitButton.CommandTarget = this;

            if (splitButton.ActionButton == null)
            {
                return;
            }

            splitButton.ActionButton.IsTabStop = false;
        }

        private void HandleArrowUpAndDown(Key key)
        {
            if (IsPopupOpen)
            {
                if (ParentBreadcrumb == null)
                {
                    return;
                }

                RadBreadcrumb.HandleArrowHighlighting(key, this.GetContainers<RadBreadcrumbBarItem>().ToList());
            }
            else
            {
                if (Items.Count <= 0)
                {
                    return;
                }

                IsPopupOpen = true;
            }
        }

        private void HandleArrowLeftAndRight(Key key)
        {
            if (IsPopupOpen)
            {
                return;
            }

            var next = key == Key.Right ? 1 : -1;
            var index = ParentBreadcrumbBar.ItemContainerGenerator.IndexFromContainer(this) + next;
            var newIndex = key == Key.Right ? 0 : ParentBreadcrumbBar.Items.Count - 1;
            if (index > -1 && index < ParentBreadcrumbBar.Items.Count)
            {
                newIndex = index;
            }

            RadBreadcrumbBarItem newItem = ParentBreadcrumbBar.ItemContainerGenerator.ContainerFromIndex(newIndex) as RadBreadcrumbBarItem;

            while (newItem != null && newItem.Visibility == Visibility.Collapsed)
            {
                if (newIndex + next > -1 && newIndex + next < ParentBreadcrumbBar.Items.Count)
                {
                    newIndex = newIndex + next;
                }
                else
                {
                    newIndex = key == Key.Right ? 0 : ParentBreadcrumbBar.Items.Count - 1;
                }

                newItem = ParentBreadcrumbBar.ItemContainerGenerator.ContainerFromIndex(newIndex) as RadBreadcrumbBarItem;
            }

            if (newItem == null)
            {
                return;
            }

            newItem.Focus();
        }
    }
}

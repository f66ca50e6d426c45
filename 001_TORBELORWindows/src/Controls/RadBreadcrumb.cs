namespace TORBELOR.Windows.Controls
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Controls.Breadcrumb;

    /// <summary>
    /// A control that displays items in a navigation path. Consists
    /// of <see cref="RadBreadcrumbItem"/>-s. Each one of them displays its child items as a node in the path. Each item is also associated with a path.
    /// </summary>
    [TORBELORToolboxCategory("Navigation")]
    [Themable]
    public class RadBreadcrumb : HeaderedItemsControl, IThemable, IPopupWrapperOwner
    {
        /// <summary>
        /// Identifies the <see cref="CurrentItemChanged"/> event.
        /// </summary>
        public static readonly RoutedEvent CurrentItemChangedEvent =
            EventManager.RegisterRoutedEvent("CurrentItemChanged", RoutingStrategy.Bubble, typeof(EventHandler<TORBELOR.Windows.RadRoutedEventArgs>), typeof(RadBreadcrumb));

        /// <summary>
        /// Identifies the <see cref="Path">Path</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty PathProperty  = DependencyProperty.Register("Path", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata(string.Empty, OnPathPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="HierarchicalMemberPath">HierarchicalMemberPath</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty HierarchicalMemberPathProperty = DependencyProperty.Register("HierarchicalMemberPath", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="HierarchicalItemsSource">HierarchicalItemsSource</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty HierarchicalItemsSourceProperty = DependencyProperty.Register("HierarchicalItemsSource", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="PathSeparator">PathSeparator</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty PathSeparatorProperty = DependencyProperty.Register("PathSeparator", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata("\\", OnPathSeparatorPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="CurrentItem">CurrentItem</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register("CurrentItem", typeof(object), typeof(RadBreadcrumb), new PropertyMetadata(null, OnCurrentItemPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="TextModePath">TextModePath</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty TextModePathProperty = DependencyProperty.Register("TextModePath", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="AutocompleteItems">AutocompleteItems</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutocompleteItemsProperty = DependencyProperty.Register("AutocompleteItems", typeof(ObservableCollection<object>), typeof(RadBreadcrumb), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="SelectedAutocompleteItem">SelectedAutocompleteItem</see> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty SelectedAutocompleteItemProperty = DependencyProperty.Register("SelectedAutocompleteItem", typeof(object), typeof(RadBreadcrumb), new PropertyMetadata(null, OnSelectedAutoItemChangedChanged));

        /// <summary>
        /// Identifies the <see cref="IsCurrentIconVisible">IsCurrentIconVisible</see> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty IsCurrentIconVisibleProperty = DependencyProperty.Register("IsCurrentIconVisible", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="IsIconVisible">IsIconVisible</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsIconVisibleProperty = DependencyProperty.Register("IsIconVisible", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(false, OnIsIconVisiblePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="ImagePath">ImagePath</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IconPathProperty = DependencyProperty.Register("ImagePath", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="HistorySize">HistorySize</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty HistorySizeProperty = DependencyProperty.Register("HistorySize", typeof(int), typeof(RadBreadcrumb), new PropertyMetadata(10));

        /// <summary>
        /// Identifies the <see cref="IsLinearMode">IsLinearMode</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLinearModeProperty = DependencyProperty.Register("IsLinearMode", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(false, OnIsLinearPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsTextModeEnabled">IsTextModeEnabled</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTextModeEnabledProperty = DependencyProperty.Register("IsTextModeEnabled", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(true, OnIsTextModeEnabledPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="SelectedHistoryItem">SelectedHistoryItem</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedHistoryItemProperty = DependencyProperty.Register("SelectedHistoryItem", typeof(object), typeof(RadBreadcrumb), new PropertyMetadata(null, OnSelectedHistoryItemPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsHistoryEnabled">IsHistoryEnabled</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHistoryEnabledProperty = DependencyProperty.Register("IsHistoryEnabled", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(true, OnIsAutomaticHistoryEnabledPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsHistoryOpen">IsHistoryOpen</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsHistoryOpenProperty = DependencyProperty.Register("IsHistoryOpen", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(false, OnIsHistoryOpenPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="SplitButtonStyle">SplitButtonStyle</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty SplitButtonStyleProperty = DependencyProperty.Register("SplitButtonStyle", typeof(Style), typeof(RadBreadcrumb), new PropertyMetadata(OnSplitButtonStylePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="OverflowButtonStyle">OverflowButtonStyle</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty OverflowButtonStyleProperty = DependencyProperty.Register("OverflowButtonStyle", typeof(Style), typeof(RadBreadcrumb), new PropertyMetadata(OnOverflowStylePropertyChanged));

        /// <summary>
        /// Identifies the <see cref="StringComparison">StringComparison</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty StringComparisonProperty = DependencyProperty.Register("StringComparison", typeof(StringComparison), typeof(RadBreadcrumb), new PropertyMetadata(StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// Identifies the <see cref="BarItemControlTemplate">BarItemControlTemplate</see> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]       
        public static readonly DependencyProperty BarItemControlTemplateProperty = DependencyProperty.Register("BarItemControlTemplate", typeof(ControlTemplate), typeof(RadBreadcrumb), null);

        /// <summary>
        /// Identifies the <see cref="DropDownItemControlTemplate">DropDownItemControlTemplate</see> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty DropDownItemControlTemplateProperty = DependencyProperty.Register("DropDownItemControlTemplate", typeof(ControlTemplate), typeof(RadBreadcrumb), null);

        /// <summary>
        /// Identifies the <see cref="IsTextMode">IsTextMode</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsTextModeProperty = DependencyProperty.Register("IsTextMode", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="IsAutocompleteOpen">IsAutocompleteOpen</see> dependency property.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static readonly DependencyProperty IsAutocompleteOpenProperty = DependencyPropertyExtensions.Register("IsAutocompleteOpen", typeof(bool), typeof(RadBreadcrumb), new PropertyMetadata(false, OnIsAutocompleteOpenPropertyChanged, IsAutocompleteOpenPropertyCoerced));

        /// <summary>
        /// Identifies the <see cref="HeaderMemberPath">HeaderMemberPath</see> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderMemberPathProperty = DependencyProperty.Register("HeaderMemberPath", typeof(string), typeof(RadBreadcrumb), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="CurrentContainer">CurrentContainer</see> readonly dependency property key.
        /// </summary>
        private static readonly DependencyPropertyKey CurrentContainerPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("CurrentContainer", typeof(RadBreadcrumbBarItem), typeof(RadBreadcrumb), null);

        /// <summary>
        /// Identifies the <see cref="HistoryItems">HistoryItems</see> readonly dependency property key.
        /// </summary>
        private static readonly DependencyPropertyKey HistoryItemsPropertyKey = DependencyPropertyExtensions.RegisterReadOnly("HistoryItems", typeof(ObservableCollection<object>), typeof(RadBreadcrumb), null);

        /// <summary>
        /// Identifies the <see cref="CurrentContainer">CurrentContainer</see> readonly dependency property.
        /// </summary>
        public static readonly DependencyProperty CurrentContainerProperty;

        /// <summary>
        /// Identifies the <see cref="HistoryItems">HistoryItems</see> readonly dependency property.
        /// </summary>
        public static readonly DependencyProperty HistoryItemsProperty;

        /// <summary>
        /// The total width of the history toggle button and the separator.
        /// </summary>
        internal const double HistoryToggleWidth = 15;

        /// <summary>
        /// The default path to the header of the items.
        /// </summary>
        private const string DefaultHeaderPath = "Header";

        /// <summary>
        /// The default path to the drop-down header of the items.
        /// </summary>
        private const string DefaultDropdownPath = "DropDownHeader";

        /// <summary>
        /// The default path to the children of the items.
        /// </summary>
        private const string DefaultItemsPath = "Items";

        private bool isFirstLoad = true;

        private TextBox pathTextBox;

        private RadBreadcrumbBar breadcrumbBar;

        private RadBreadcrumbBarItem rootContainer;

        private IPopupWrapper popupWrapper;

        private Popup autoCompletePopup;

        private string lastPath;

        private RadSplitButton historySplitButton;

        private Image image;

        private bool isItemTemplateSet;

        private List<object> currentItems;

        private bool isCurrentItemSetInternally;

        private bool isArrowSelection;

        private Stack<object> itemsToSelect;

        private FrameworkElement mainGrid;

        static RadBreadcrumb()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadBreadcrumb), new FrameworkPropertyMetadata(typeof(RadBreadcrumb)));

            HistoryItemsProperty = HistoryItemsPropertyKey.DependencyProperty;
            CurrentContainerProperty = CurrentContainerPropertyKey.DependencyProperty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadBreadcrumb"/> class.
        /// </summary>
        public RadBreadcrumb()
        {
            TORBELORLicense.Verify(this);

            AutocompleteItems = new ObservableCollection<object>();
            HistoryItems = new ObservableCollection<object>();
            itemsToSelect = new Stack<object>();

            IsHeaderTemplateSet = true;

            this.SizeChanged += RadBreadcrumb_SizeChanged;

            ShouldFindByPath = true;
            PathToNavigate = string.Empty;
            ShouldAddToPath = true;
        }

        /// <summary>
        ///  Occurs when an attempt is made to change the value of the <see cref="CurrentItem"/> property. 
        /// </summary>
        public event EventHandler<TORBELOR.Windows.RadRoutedEventArgs> CurrentItemChanged
        {
            add { AddHandler(CurrentItemChangedEvent, value); }
            remove { RemoveHandler(CurrentItemChangedEvent, value); }
        }

        /// <summary>
        /// Gets the root item container which is used for initialization.
        /// </summary>
        /// <value>The <see cref="RadBreadcrumbBarItem"/> which is the root item.</value>
        public RadBreadcrumbBarItem RootContainer
        {
            get
            {
                return this.rootContainer;
            }

            internal set
            {
                if (this.RootContainer == value)
                {
                    return;
                }

                this.rootContainer = value;

                if (value == null)
                {
                    return;
                }

                this.LoadItems();
            }
        }

        /// <summary>
        /// Gets the <see cref="ItemContainerGenerator"/> for this item control. The <see cref="ItemContainerGenerator"/> is responsible for generating containers for the items in this control.
        /// </summary>
        /// <returns>The <see cref="ItemContainerGenerator"/> for this item control.</returns>
        public new ItemContainerGenerator ItemContainerGenerator
        {
            get
            {
                if (this.breadcrumbBar == null)
                {
                    return null;
                }

                return this.breadcrumbBar.ItemContainerGenerator;
            }
        }

        /// <summary>
        /// Gets or sets the display path to the breadcrumb item.
        /// </summary>
        /// <value>The path.</value>
        public string HeaderMemberPath
        {
            get { return (string)this.GetValue(HeaderMemberPathProperty); }
            set { this.SetValue(HeaderMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text search and auto-complete items popup is open.
        /// </summary>
        /// <value><c>true</c> if the popup is open; otherwise, <c>false</c>.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool IsAutocompleteOpen
        {
            get { return (bool)this.GetValue(IsAutocompleteOpenProperty); }
            set { this.SetValue(IsAutocompleteOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the breadcrumb is in text mode. When the breadcrumb is in text mode the items are represented as <see cref="RadBreadcrumbItem.TextModePath"/>
        ///  and the path is in format <see cref="RadBreadcrumb.Path"/> + <see cref="RadBreadcrumb.PathSeparator"/> + <see cref="RadBreadcrumbItem.TextModePath"/> + <see cref="RadBreadcrumb.PathSeparator"/> + ...
        /// </summary>
        /// <value><c>true</c> if the breadcrumb is in text mode; otherwise, <c>false</c>.</value>
        public bool IsTextMode
        {
            get { return (bool)this.GetValue(IsTextModeProperty); }
            set { this.SetValue(IsTextModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ControlTemplate used for the drop-down items in the breadcrumb.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ControlTemplate DropDownItemControlTemplate
        {
            get { return (ControlTemplate)this.GetValue(DropDownItemControlTemplateProperty); }
            set { this.SetValue(DropDownItemControlTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ControlTemplate used for the child item containers in this breadcrumb.
        /// </summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ControlTemplate BarItemControlTemplate
        {
            get { return (ControlTemplate)this.GetValue(BarItemControlTemplateProperty); }
            set { this.SetValue(BarItemControlTemplateProperty, value); }
        }

        /// <summary>
        /// Gets the <see cref="RadBreadcrumbBarItem"/> which is the currently active.
        /// </summary>
        /// <value>The item.</value>
        public RadBreadcrumbBarItem CurrentContainer
        {
            get { return (RadBreadcrumbBarItem)this.GetValue(CurrentContainerProperty); }
            internal set { this.SetValue(CurrentContainerPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets the buttons style for this <see cref="RadBreadcrumb"/>.
        /// </summary>
        public Style SplitButtonStyle
        {
            get { return (Style)this.GetValue(SplitButtonStyleProperty); }
            set { this.SetValue(SplitButtonStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the overflow buttons style for this <see cref="RadBreadcrumb"/>.
        /// </summary>
        public Style OverflowButtonStyle
        {
            get { return (Style)this.GetValue(OverflowButtonStyleProperty); }
            set { this.SetValue(OverflowButtonStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the visited items are added to the history.
        /// </summary>
        /// <value><c>true</c> if the history is enabled; otherwise, <c>false</c>.</value>
        public bool IsHistoryEnabled
        {
            get { return (bool)this.GetValue(IsHistoryEnabledProperty); }
            set { this.SetValue(IsHistoryEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the StringComparison option used when comparing items.
        /// </summary>
        /// <value>The string comparison.</value>
        public StringComparison StringComparison
        {
            get { return (StringComparison)this.GetValue(StringComparisonProperty); }
            set { this.SetValue(StringComparisonProperty, value); }
        }

        /// <summary>
        /// Gets or sets the currently selected history item.
        /// </summary>
        /// <value>The selected history item.</value>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public object SelectedHistoryItem
        {
            get { return this.GetValue(SelectedHistoryItemProperty); }
            set { this.SetValue(SelectedHistoryItemProperty, value); }
        }

        /// <summary>
        /// Gets the history items.
        /// </summary>
        /// <value>The history items.</value>
        public ObservableCollection<object> HistoryItems
        {
            get { return (ObservableCollection<object>)this.GetValue(HistoryItemsProperty); }
            internal set { this.SetValue(HistoryItemsPropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text mode is enabled.
        /// When the text mode is enabled the breadcrumb items are displayed
        /// as <see cref="RadBreadcrumbItem.TextModePath"/> and the complete path
        /// is like <see cref="RadBreadcrumb.Path"/> + <see cref="RadBreadcrumb.PathSeparator"/> + <see cref="RadBreadcrumbItem.TextModePath"/> + <see cref="RadBreadcrumb.PathSeparator"/> + ...
        /// </summary>
        public bool IsTextModeEnabled
        {
            get { return (bool)this.GetValue(IsTextModeEnabledProperty); }
            set { this.SetValue(IsTextModeEnabledProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the items are displayed in on row or on two rows.
        /// </summary>
        /// <value><c>true</c> if the items are displayed in single row; otherwise, <c>false</c>.</value>
        public bool IsLinearMode
        {
            get { return (bool)this.GetValue(IsLinearModeProperty); }
            set { this.SetValue(IsLinearModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of history items or a 0 for infinte size.
        /// </summary>
        public int HistorySize
        {
            get { return (int)this.GetValue(HistorySizeProperty); }
            set { this.SetValue(HistorySizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the image path.
        /// </summary>
        public string ImagePath
        {
            get { return (string)this.GetValue(IconPathProperty); }
            set { this.SetValue(IconPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the history items are open.
        /// </summary>
        /// <value><c>true</c> if the history items are open; otherwise, <c>false</c>.</value>
        public bool IsHistoryOpen
        {
            get { return (bool)this.GetValue(IsHistoryOpenProperty); }
            set { this.SetValue(IsHistoryOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current icon is visible.
        /// If <see cref="IsIconVisible"/> is true and the current item does not have image,
        /// the default image is shown.
        /// </summary>
        /// <value><c>true</c> if the current icon is visible; otherwise, <c>false</c>.</value>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public bool IsCurrentIconVisible
        {
            get { return (bool)this.GetValue(IsCurrentIconVisibleProperty); }
            set { this.SetValue(IsCurrentIconVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the image for the items is visible.
        /// The default icon is used for the current item if it doesn't have an icon itself.
        /// </summary>
        /// <value><c>true</c> if the icon is visible; otherwise, <c>false</c>.</value>
        public bool IsIconVisible
        {
            get { return (bool)this.GetValue(IsIconVisibleProperty); }
            set { this.SetValue(IsIconVisibleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the selected autocomplete item.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public object SelectedAutocompleteItem
        {
            get { return this.GetValue(SelectedAutocompleteItemProperty); }
            set { this.SetValue(SelectedAutocompleteItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the autocomplete items.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public ObservableCollection<object> AutocompleteItems
        {
            get { return (ObservableCollection<object>)this.GetValue(AutocompleteItemsProperty); }
            set { this.SetValue(AutocompleteItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path which should be used when <see cref="RadBreadcrumb.IsTextModeEnabled"/> is set to true.
        /// If this property is not set the string that should be used is <see cref="Object.ToString"/> of each item object.
        /// The text path works as follows: <see cref="RadBreadcrumb.Path"/> + <see cref="RadBreadcrumb.PathSeparator"/> + <see cref="RadBreadcrumbItem.TextModePath"/> + <see cref="RadBreadcrumb.PathSeparator"/> + ...
        /// </summary>
        public string TextModePath
        {
            get { return (string)this.GetValue(TextModePathProperty); }
            set { this.SetValue(TextModePathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the current item.
        /// </summary>
        public object CurrentItem
        {
            get { return this.GetValue(CurrentItemProperty); }
            set { this.SetValue(CurrentItemProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path separator character. The default is "\\".
        /// </summary>
        /// <value>The path separator.</value>
        public string PathSeparator
        {
            get { return (string)this.GetValue(PathSeparatorProperty); }
            set { this.SetValue(PathSeparatorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path to the property which contains the children of the items, which
        /// will be displayed in the navigation bar.
        /// </summary>
        public string HierarchicalItemsSource
        {
            get { return (string)this.GetValue(HierarchicalItemsSourceProperty); }
            set { this.SetValue(HierarchicalItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path to the property which contains the children items
        /// of each item in the navigation path. It is the property which should be checked
        /// if the items have children.
        /// </summary>
        public string HierarchicalMemberPath
        {
            get { return (string)this.GetValue(HierarchicalMemberPathProperty); }
            set { this.SetValue(HierarchicalMemberPathProperty, value); }
        }

        /// <summary>
        /// Gets or sets the path to the currently selected node in the navigation bar.
        /// The paths consists of <see cref="RadBreadcrumb.PathSeparator"/> and the display path of each node.
        /// The display path of each node can be customized by setting the <see cref="RadBreadcrumb.TextModePath"/> property.
        /// </summary>
        public string Path
        {
            get { return (string)this.GetValue(PathProperty); }
            set { this.SetValue(PathProperty, value); }
        }
        
        /// <summary>
        /// Gets the image width.
        /// </summary>
        /// <value>Thew width of the image or 0 if the image is not visible.</value>
        internal double ImageWidth
        {
            get
            {
                if (this.image != null && this.image.Visibility == Visibility.Visible)
                {
                    return this.image.ActualWidth;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has been templated.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is templated; otherwise, <c>false</c>.
        /// </value>
        internal bool IsHeaderTemplateSet
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [should find by path].
        /// </summary>
        internal bool ShouldFindByPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [should add to path].
        /// </summary>
        internal bool ShouldAddToPath
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the path to navigate.
        /// </summary>
        internal string PathToNavigate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the current item to find.
        /// </summary>
        internal object CurrentItemToFind
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has breadcrumb items.
        /// </summary>
        internal bool AreThereBreadcrumbItems
        {
            get;
            set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is internal selection.
        /// </summary>
        internal bool IsInternalSelection
        {
            get;
            set;
        }

        bool IPopupWrapperOwner.ShouldCloseOnKeyboardFocusWithinChanged(UIElement eventOriginalSource)
        {
            return false;
        }

        bool IPopupWrapperOwner.ShouldCloseOnMouseButtonDown(UIElement eventOriginalSource)
        {
            return true;
        }

        bool IPopupWrapperOwner.ShouldCloseOnMouseButtonUp(UIElement eventOriginalSource)
        {
            return true;
        }

        bool IPopupWrapperOwner.ShouldRecaptureMouse(DependencyObject eventOriginalSource)
        {
            return false;
        }

        /// <summary>
        /// Updates the visial states when template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.SyncTheIconVisibility();
            this.GetTemplateChildren();

            if (this.isFirstLoad)
            {
                this.TryToCreateTemplate();
            }
            else
            {
                this.HandleTemplateChange();
            }

            this.InitializeRoot(this.Header);

            this.InitializePopups();

            this.UpdateVisualStates();

            this.isFirstLoad = false;
        }

        /// <summary>
        /// Resets the theme to the default theme.
        /// </summary>
        public void ResetTheme()
        {
            this.SetDefaultStyleKey();
        }
        
        /// <summary>
        /// Handles the CurrentItemChanged event.
        /// </summary>
        /// <param name="e">The <see cref="TORBELOR.Windows.RadRoutedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnCurrentItemChanged(TORBELOR.Windows.RadRoutedEventArgs e)
        {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Sets the default style key.
        /// </summary>
        internal virtual void SetDefaultStyleKey()
        {
            this.DefaultStyleKey = ThemeResourceKey.GetDefaultStyleKey(StyleManager.GetTheme(this), typeof(RadBreadcrumb));
        }

        /// <summary>
        /// Called when the control is initialized.
        /// </summary>
        /// <param name="e">Data about the event.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadBreadcrumb));
        }

        /// <summary>
        /// When overridden in a derived class, returns 
        /// <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> implementations for 
        /// the <see cref="T:TORBELOR.Windows.Controls.RadBreadcrumb"/>.
        /// </summary>
        /// <returns>
        /// The <see cref="T:TORBELOR.Windows.Automation.Peers.RadBreadcrumbAutomationPeer"/> subclass.
        /// </returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadBreadcrumbAutomationPeer(this);
        }

        /// <summary>
        /// Called before the <see cref="UIElement.MouseLeftButtonDown"/> event occurs.
        /// </summary>
        /// <param name="e">Data about the event.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            if (this.IsTextMode)
            {
                return;
            }

            this.SwitchToTextMode();
        }
        
        /// <summary>
        /// Called when the <see cref="ItemsControl.Items"/> collection associated with <c>this</c>
        /// control has changed.
        /// </summary>
        /// <param name="e">Arguments of the event. Describes what changes were made to the collection.</param>
        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);

            if (this.breadcrumbBar == null)
            {
                return;
            }

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                        if (this.Items.Count == 1)
                        {
                            this.SetCurrentItem(null);
                            DataTemplate currentTemplate = this.ItemTemplate;
                            this.TryToCreateTemplate();

                            if (this.Header == null)
                            {
                                this.RootContainer.Items.Add(e.NewItems[0]);
                            }
                            else if (currentTemplate == this.ItemTemplate)
                            {
                                this.InitializeRoot(this.Header);
                            }
                        }
                        else
                        {
                            if (this.RootContainer == null)
                            {
                                break;
                            }

                            this.RootContainer.Items.Add(e.NewItems[0]);
                        }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (this.Header == e.OldItems[0] || this.RootContainer == null)
                    {
                        break;
                    }

                    this.RootContainer.Items.Remove(e.OldItems[0]);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    this.ShouldFindByPath = false;
                    this.Path = string.Empty;
                    this.ShouldFindByPath = true;

                    this.HistoryItems.Clear();
                    this.InitializeRoot(this.Header);
                    break;
            }
        }
        
        /// <summary>
        /// Called before the <see cref="HeaderedItemsControl.Header"/> property changes. This method is 
        /// invoked before the <see cref="HeaderedItemsControl.Header"/> property is actually changed - the 
        /// property that changes the value of the property is the property system.
        /// </summary>
        /// <param name="oldHeader">Old value of the <see cref="HeaderedItemsControl.Header"/> property.</param>
        /// <param name="newHeader">New value of the <see cref="HeaderedItemsControl.Header"/> property.</param>
        protected override void OnHeaderChanged(object oldHeader, object newHeader)
        {
            base.OnHeaderChanged(oldHeader, newHeader);

            this.HistoryItems.Clear();

            if (this.breadcrumbBar == null)
            {
                return;
            }

            this.breadcrumbBar.Items.Clear();

            this.ShouldFindByPath = false;
            this.Path = string.Empty;
            this.ShouldFindByPath = true;
            this.InitializeRoot(newHeader);
        }

        /// <summary>
        /// Called when the Path property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the Path property.</param>
        /// <param name="newValue">New value of the Path property.</param>
        protected virtual void OnPathChanged(string oldValue, string newValue)
        {
            if (this.ShouldFindByPath)
            {
                this.ShouldAddToPath = false;
                this.FindItemsByPath(newValue);
                this.ShouldAddToPath = true;
            }

            this.ShouldFindByPath = true;
        }

        /// <summary>
        /// Called when the PathSeparator property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the PathSeparator property.</param>
        /// <param name="newValue">New value of the PathSeparator property.</param>
        protected virtual void OnPathSeparatorChanged(string oldValue, string newValue)
        {
            this.ShouldFindByPath = false;
            this.Path = this.Path.Replace(oldValue, newValue);
            this.ShouldFindByPath = true;
        }

        /// <summary>
        /// Called when the CurrentItemChanged property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the CurrentItemChanged property.</param>
        /// <param name="newValue">New value of the CurrentItemChanged property.</param>
        protected virtual void OnCurrentItemChanged(object oldValue, object newValue)
        {
            if (!this.isCurrentItemSetInternally)
            {
                this.FindCurrentItem(newValue);
            }

            if (this.breadcrumbBar != null)
            {
                this.CurrentContainer = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(newValue) as RadBreadcrumbBarItem;
            }

            this.SyncTheIconVisibility();

            if (this.CurrentItem != oldValue)
            {
                this.OnCurrentItemChanged(new TORBELOR.Windows.RadRoutedEventArgs(CurrentItemChangedEvent, this));
            }

            this.isCurrentItemSetInternally = false;
        }

        /// <summary>
        /// Called when the IsLinearMode property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the IsLinearMode property.</param>
        /// <param name="newValue">New value of the IsLinearMode property.</param>
        protected virtual void OnIsLinearModeChanged(bool oldValue, bool newValue)
        {
            if (this.breadcrumbBar == null)
            {
                return;
            }

            foreach (object item in this.breadcrumbBar.Items)
            {
                RadBreadcrumbBarItem container = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(item) as RadBreadcrumbBarItem;

                if (container != null)
                {
                    container.IsLinearMode = newValue;
                }
            }
        }

        /// <summary>
        /// Called when the IsIconVisible property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the IsIconVisible property.</param>
        /// <param name="newValue">New value of the IsIconVisible property.</param>
        protected virtual void OnIsIconVisibleChanged(bool oldValue, bool newValue)
        {
            foreach (RadBreadcrumbBarItem historyItem in this.HistoryItems)
            {
                historyItem.IsIconVisible = newValue;
            }

            this.SyncTheIconVisibility();

            if (this.breadcrumbBar == null)
            {
                return;
            }

            foreach (object item in this.breadcrumbBar.Items)
            {
                RadBreadcrumbBarItem container = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(item) as RadBreadcrumbBarItem;

                if (container != null)
                {
                    foreach (object innerItem in container.Items)
                    {
                        RadBreadcrumbBarItem innerItemContainer = container.ItemContainerGenerator.ContainerFromItem(innerItem) as RadBreadcrumbBarItem;

                        if (innerItemContainer != null)
                        {
                            innerItemContainer.IsIconVisible = newValue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when the IsTextModeEnabled property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the IsTextModeEnabled property.</param>
        /// <param name="newValue">New value of the IsTextModeEnabled property.</param>
        protected virtual void OnIsTextModeEnabledChanged(bool oldValue, bool newValue)
        {
            this.UpdateVisualStates();
        }

        /// <summary>
        /// Called when the IsHistoryEnabled property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the IsHistoryEnabled property.</param>
        /// <param name="newValue">New value of the IsHistoryEnabled property.</param>
        protected virtual void OnIsAutomaticHistoryEnabledChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                return;
            }

            this.HistoryItems.Clear();
        }
        
        /// <summary>
        /// Called when the SplitButtonStyle property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the SplitButtonStyle property.</param>
        /// <param name="newValue">New value of the SplitButtonStyle property.</param>
        protected virtual void OnSplitButtonStyleChanged(Style oldValue, Style newValue)
        {
            if (this.breadcrumbBar == null)
            {
                return;
            }

            foreach (RadBreadcrumbBarItem item in this.breadcrumbBar.GetContainers<RadBreadcrumbBarItem>())
            {
                if (item != null)
                {
                    item.SplitButtonStyle = newValue;
                }
            }
        }
        
        /// <summary>
        /// Called when the OverflowButtonStyle property changes.
        /// </summary>
        /// <param name="oldValue">Old value of the OverflowButtonStyle property.</param>
        /// <param name="newValue">New value of the OverflowButtonStyle property.</param>
        protected virtual void OnOverflowButtonStyleChanged(Style oldValue, Style newValue)
        {
            if (this.breadcrumbBar == null)
            {
                return;
            }

            RadBreadcrumbBarItem overflowItem = this.breadcrumbBar.OverflowItem;

            if (overflowItem == null)
            {
                return;
            }

            overflowItem.SplitButtonStyle = newValue;
        }
        
        /// <summary>
        /// Removes the highlights.
        /// </summary>
        /// <param name="items">The items.</param>
        internal static void RemoveHighlights(IEnumerable<RadBreadcrumbBarItem> items)
        {
            foreach (RadBreadcrumbBarItem item in items)
            {
                if (item != null && item.ShouldHighlight)
                {
                    item.ShouldHighlight = false;
                }
            }
        }

        /// <summary>
        /// Handles the arrow highlighting.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="items">The items.</param>
        internal static void HandleArrowHighlighting(Key key, List<RadBreadcrumbBarItem> items)
        {
            int startIndex = key == Key.Down ? 0 : items.Count - 1;
            int direction = key == Key.Down ? 1 : -1;
            RadBreadcrumbBarItem firstHighlighted = items.Where(i => i != null && i.ShouldHighlight).FirstOrDefault();

            if (firstHighlighted != null)
            {
                RemoveHighlights(items);

                int currentIndex = items.IndexOf(firstHighlighted);

                if (currentIndex + direction > -1 && currentIndex + direction < items.Count)
                {
                    startIndex = currentIndex + direction;
                }
            }

            if (startIndex <= -1 || startIndex >= items.Count || items[startIndex] == null)
            {
                return;
            }

            items[startIndex].ShouldHighlight = true;
        }

        /// <summary>
        /// Finds the items which complies to the path.
        /// </summary>
        /// <param name="path">The path.</param>
        internal void FindItemsByPath(string path)
        {
            if (this.RootContainer == null || path == null)
            {
                if (!string.IsNullOrEmpty(this.Path) && this.PathToNavigate != null)
                {
                    this.PathToNavigate = this.Path;
                }

                // setting empty path as it is invalid.
                this.Path = string.Empty;
                return;
            }

            RadBreadcrumbBarItem currentParent = this.RootContainer;
            List<string> pathParts = path.Split(this.PathSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();

            if (pathParts.Count == 0)
            {
                // when the path is editted so there are no items at all.
                if (this.RootContainer.Header != null)
                {
                    this.SetRootAsAutocopleteItem();
                }
                else
                {
                    this.FindAndShowAutocompleteItems(currentParent, string.Empty);
                    currentParent.SelectedItem = null;
                }

                this.SetCurrentItem(this.ItemContainerGenerator.ItemFromContainer(this.RootContainer));
                return;
            }

            int startIndex = 0;

            if (this.RootContainer.Header != null)
            {
                if (this.RootContainer.TextModePath.Equals(pathParts[0], this.StringComparison))
                {
                    if (pathParts.Count == 1)
                    {
                        if (path.EndsWith(this.PathSeparator))
                        {
                            this.FindAndShowAutocompleteItems(currentParent, string.Empty);
                        }
                        else if (this.AutocompleteItems.Count == 0)
                        {
                            this.SetRootAsAutocopleteItem();
                        }

                        currentParent.SelectedItem = null;
                        return;
                    }

                    startIndex = 1;
                }
                else if (this.RootContainer.TextModePath.StartsWith(pathParts[0], this.StringComparison))
                {
                    if (pathParts.Count == 1)
                    {
                        this.SetRootAsAutocopleteItem();
                        return;
                    }
                }
            }

            StringBuilder rebuildedPath = new StringBuilder(this.RootContainer.TextModePath);
            object newCurrentItem = null;
            this.IsInternalSelection = true;

            for (int i = startIndex; i < pathParts.Count; i++)
            {
                // pathParts is list of strings and so if TextModePath is null or empty it will return empty string which will be skipped.
                bool foundItem = false;

                if (currentParent != null)
                {
                    for (int itemIndex = 0; itemIndex < currentParent.Items.Count; itemIndex++)
                    {
                        object currentItem = currentParent.Items[itemIndex];
                        string itemText = this.GetItemTextMode(currentItem);

                        if (itemText.Equals(pathParts[i], this.StringComparison))
                        {
                            // we found an item which complies to the current path so we forward
                            // to the next child and search for the next part of the path.
                            if (!string.IsNullOrEmpty(rebuildedPath.ToString()))
                            {
                                rebuildedPath.Append(this.PathSeparator);
                            }

                            rebuildedPath.Append(itemText);

                            currentParent.SelectedItem = currentItem;
                            newCurrentItem = currentItem;
                            currentParent = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(currentItem) as RadBreadcrumbBarItem;

                            // we are already in a loop so we just use a boolean to show that
                            // we found an item and will go to next node in the path.
                            foundItem = true;
                            break;
                        }
                    }
                }

                if (!foundItem)
                {
                    // we didn't found an item so we finish the search as we need to show all autocomplete items
                    // that start with the rest of the search path.
                    this.FindAndShowAutocompleteItems(currentParent, pathParts[i]);

                    // we want to update the path so we can later work on it 
                    // omiting the currently searched string which is added to the autocomplete items.
                    this.ShouldFindByPath = false;
                    this.Path = rebuildedPath.ToString();
                    this.ShouldFindByPath = true;
                    break;
                }

                if (i == pathParts.Count - 1 && path.EndsWith(this.PathSeparator))
                {
                    this.FindAndShowAutocompleteItems(currentParent, string.Empty);
                }
            }

            this.IsInternalSelection = false;

            if (currentParent != null)
            {
                currentParent.SelectedItem = null;
            }

            if (newCurrentItem == null)
            {
                return;
            }

            this.SetCurrentItem(newCurrentItem);
        }
        
        /// <summary>
        /// Sets the current item internally.
        /// </summary>
        /// <param name="newCurrentItem">The new current item.</param>
        internal void SetCurrentItem(object newCurrentItem)
        {
            this.isCurrentItemSetInternally = true;
            this.CurrentItem = newCurrentItem;
            this.isCurrentItemSetInternally = false;
        }

        /// <summary>
        /// Adds the path of the container to the history items.
        /// </summary>
        /// <param name="container">The container.</param>
        internal void AddItemToHistory(RadBreadcrumbBarItem container)
        {
            if (!this.IsHistoryEnabled || container == null)
            {
                return;
            }

            RadBreadcrumbBarItem historyItem = new RadBreadcrumbBarItem(RadBreadcrumbItemType.DropDownItem, this) { DropDownHeader = container.FullPath };
            bool isNewItem = true;

            foreach (object item in this.HistoryItems)
            {
                RadBreadcrumbBarItem existingItem = item as RadBreadcrumbBarItem;

                if (existingItem != null && existingItem.DropDownHeader.ToString() == historyItem.DropDownHeader.ToString())
                {
                    isNewItem = false;
                    break;
                }
            }

            if (string.IsNullOrEmpty(this.Path) || !isNewItem)
            {
                return;
            }

            historyItem.Image = container.Image;
            historyItem.IsIconVisible = this.IsIconVisible;
            this.HistoryItems.Insert(0, historyItem);

            if (this.HistoryItems.Count <= this.HistorySize || this.HistorySize <= 0)
            {
                return;
            }

            this.HistoryItems.RemoveAt(this.HistoryItems.Count - 1);
        }

        /// <summary>
        /// Updates the path when the path of an item changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        internal void UpdatePathOnItemPathChange(string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(oldValue))
            {
                return;
            }

            this.ShouldFindByPath = false;
            this.Path = this.ModifyStringOnPathChange(this.Path, oldValue, newValue);
            this.ShouldFindByPath = true;
        }

        /// <summary>
        /// Updates the paths of the history items and the containers when the path of an item changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        internal void UpdateItemsPathOnItemPathChange(string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(oldValue))
            {
                return;
            }

            foreach (object item in this.HistoryItems)
            {
                RadBreadcrumbBarItem historyItem = item as RadBreadcrumbBarItem;

                if (historyItem != null)
                {
                    historyItem.DropDownHeader = this.ModifyStringOnPathChange(historyItem.DropDownHeader.ToString(), oldValue, newValue);
                }
            }

            if (this.breadcrumbBar == null)
            {
                return;
            }

            foreach (object item in this.breadcrumbBar.Items)
            {
                RadBreadcrumbBarItem container = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(item) as RadBreadcrumbBarItem;

                if (container != null)
                {
                    container.FullPath = this.ModifyStringOnPathChange(container.FullPath, oldValue, newValue);
                }
            }
        }

        /// <summary>
        /// Generates the hierarchical template for the items.
        /// </summary>
        /// <param name="headerMemberPath">The path to the header of the items.</param>
        /// <returns>The generated template.</returns>
        internal HierarchicalDataTemplate GenerateHierarchicalItemTemplate(string headerMemberPath)
        {
            string headerPath = headerMemberPath ?? DefaultHeaderPath;
            string dropDownPath = this.HierarchicalMemberPath ?? DefaultDropdownPath;
            string itemsPath = this.HierarchicalItemsSource ?? DefaultItemsPath;

            if (this.ItemContainerStyle != null && this.ItemContainerStyle.TargetType == typeof(RadBreadcrumbBarItem))
            {
                foreach (SetterBase setterBase in this.ItemContainerStyle.Setters)
                {
                    Setter setter = setterBase as Setter;

                    if (setter != null)
                    {
                        if (setter.Property.Equals(HeaderedItemsControl.HeaderProperty))
                        {
                            headerPath = string.Empty;
                        }
                        else if (setter.Property.Equals(ItemsControl.ItemsSourceProperty))
                        {
                            itemsPath = string.Empty;
                        }
                        else if (setter.Property.Equals(RadBreadcrumbBarItem.DropDownHeaderProperty))
                        {
                            dropDownPath = string.Empty;
                        }
                    }
                }
            }

            DataTemplate dropDownTemplate = new DataTemplate();
            FrameworkElementFactory dropDownPresenter = new FrameworkElementFactory(typeof(ContentPresenter));
            dropDownPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding(dropDownPath));
            dropDownTemplate.VisualTree = dropDownPresenter;

            HierarchicalDataTemplate itemTemplate = new HierarchicalDataTemplate(typeof(HeaderedItemsControl)) { ItemsSource = new Binding(itemsPath) };
            FrameworkElementFactory headerPresenter = new FrameworkElementFactory(typeof(ContentPresenter));
            headerPresenter.SetBinding(ContentPresenter.ContentProperty, new Binding(headerPath));
            itemTemplate.VisualTree = headerPresenter;
            itemTemplate.ItemTemplate = dropDownTemplate;

            return itemTemplate;
        }

        /// <summary>
        /// Gets the template children and attaches to their events.
        /// </summary>
        private void GetTemplateChildren()
        {
            this.breadcrumbBar = this.GetTemplateChild("BreadcrumbBar") as RadBreadcrumbBar;

            if (this.breadcrumbBar != null)
            {
                this.breadcrumbBar.ParentBreadcrumb = this;
            }

            if (this.pathTextBox != null)
            {
                this.pathTextBox.RemoveHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.PathTextBox_MouseLeftButtonDown));
                this.pathTextBox.RemoveHandler(KeyDownEvent, new KeyEventHandler(this.PathTextBox_KeyDown));
                this.pathTextBox.TextChanged -= this.PathTextBox_TextChanged;
            }

            this.pathTextBox = this.GetTemplateChild("pathTextBox") as TextBox;

            if (this.pathTextBox != null)
            {
                this.pathTextBox.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.PathTextBox_MouseLeftButtonDown), true);
                this.pathTextBox.AddHandler(KeyDownEvent, new KeyEventHandler(this.PathTextBox_KeyDown), true);
                this.pathTextBox.TextChanged += this.PathTextBox_TextChanged;
            }

            if (this.historySplitButton != null)
            {
                this.historySplitButton.Loaded -= this.OnHistoryLoadedLoaded;
                this.historySplitButton.LostFocus -= this.OnHistoryButtonLostFocus;
                this.historySplitButton.DropDownClosed -= this.ObHistoryButtonDropDownClosed;
            }

            this.historySplitButton = this.GetTemplateChild("historySplitButton") as RadSplitButton;

            if (this.historySplitButton != null)
            {
                this.historySplitButton.Loaded += this.OnHistoryLoadedLoaded;
                this.historySplitButton.LostFocus += this.OnHistoryButtonLostFocus;
                this.historySplitButton.DropDownClosed += this.ObHistoryButtonDropDownClosed;
            }

            this.image = this.GetTemplateChild("image") as Image;
            this.mainGrid = this.GetTemplateChild("outerGrid") as FrameworkElement;
        }
          
        /// <summary>
        /// Initializes the root container.
        /// </summary>
        /// <param name="header">The header.</param>
        private void InitializeRoot(object header)
        {       
            if (this.breadcrumbBar == null)
            {
                return;
            }

            this.breadcrumbBar.Items.Clear();
            HierarchicalDataTemplate dataTemplate = this.ItemTemplate as HierarchicalDataTemplate;

            if (header == null)
            {
                RadBreadcrumbBarItem rootContainer = new RadBreadcrumbBarItem { IsButtonPartHidden = true };
                rootContainer.ItemContainerStyle = this.ItemContainerStyle;
                rootContainer.ItemContainerStyleSelector = this.ItemContainerStyleSelector;

                if (dataTemplate != null && dataTemplate.ItemTemplate != null)
                {
                    rootContainer.ItemTemplate = dataTemplate.ItemTemplate;
                }
                else
                {
                    rootContainer.ItemTemplate = this.ItemTemplate;
                }

                this.breadcrumbBar.Items.Add(rootContainer);
            }
            else
            {
                this.breadcrumbBar.Items.Add(this.Header);
            }
        }
        
        /// <summary>
        /// Loads the items.
        /// </summary>
        private void LoadItems()
        {
            this.CopyItemsToCurrent();

            foreach (object item in this.Items)
            {
                this.RootContainer.Items.Add(item);
            }
        }

        /// <summary>
        /// Copies the items to current.
        /// </summary>
        private void CopyItemsToCurrent()
        {
            this.currentItems = new List<object>();

            foreach (object item in this.Items)
            {
                this.currentItems.Add(item);
            }
        }

        /// <summary>
        /// Tries to create templates.
        /// </summary>
        private void TryToCreateTemplate()
        {
            if (this.ItemTemplate == null && this.IsTemplateNeeded())
            {
                this.IsHeaderTemplateSet = this.HeaderTemplate != null;
                this.ItemTemplate = this.GenerateHierarchicalItemTemplate(this.HeaderMemberPath);

                if (!this.IsHeaderTemplateSet)
                {
                    this.HeaderTemplate = this.ItemTemplate;
                }
            }
            else
            {
                if ((this.HierarchicalItemsSource != null || !string.IsNullOrEmpty(this.HeaderMemberPath)) && !this.isItemTemplateSet)
                {
                    throw new InvalidOperationException("You can't use both ItemTemplate and HierarchicalItemsSource.");
                }
            }

            this.isItemTemplateSet = this.ItemTemplate != null;
        }

        /// <summary>
        /// Initializes the popups.
        /// </summary>
        private void InitializePopups()
        {
            if (this.popupWrapper != null)
            {
                this.popupWrapper.Closed -= this.DropDownPopupClosed;
            }

            this.autoCompletePopup = this.GetTemplateChild("AutocompletePopup") as Popup;
            
            if (this.autoCompletePopup == null)
            {
                return;
            }

            this.popupWrapper = new AutoClosePopupWrapper(this.autoCompletePopup, this, false);
            this.popupWrapper.Closed += this.DropDownPopupClosed;
        }

        /// <summary>
        /// Handles drop down popup Closed
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event data.</param>
        private void DropDownPopupClosed(object sender, EventArgs e)
        {
            this.IsAutocompleteOpen = false;
        }

        #region Find items
        /// <summary>
        /// Finds the currentItem and selects it.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        private void FindCurrentItem(object newValue)
        {
            if (this.RootContainer == null || (this.GetBindingExpression(ItemsControl.ItemsSourceProperty) != null && this.ItemsSource == null))
            {
                // itemsource is set with binding but is not set yet from the bound property.
                // we can't be sure that the currentItem will match because we will be selecting item
                // which does not belong to the current breadcrumb item.
                this.CurrentItemToFind = newValue;
                this.SetCurrentItem(null);

                // reset the current item until the ItemsSource is set so we can't be sure which items belongs to it.
                return;
            }

            if (newValue == null || newValue == this.Header)
            {
                this.Path = this.RootContainer.TextModePath;
                return;
            }

            this.itemsToSelect.Clear();
            this.FindCurrentItemRecursively(this.RootContainer.TextModePath, this.RootContainer.Items, newValue);
            this.SelectItemsFromStack();
        }

        /// <summary>
        /// Finds the item recursively.
        /// </summary>
        /// <param name="currentPath">The current path.</param>
        /// <param name="items">The items.</param>
        /// <param name="searchValue">The search value.</param>
        /// <returns>The item.</returns>
        private object FindCurrentItemRecursively(string currentPath, System.Collections.IEnumerable items, object searchValue)
        {
            if (items == null)
            {
                return null;
            }

            foreach (object item in items)
            {
                string itemText = this.GetItemTextMode(item);
                string seperator = string.IsNullOrEmpty(currentPath) ? string.Empty : this.PathSeparator;

                if (item != null && item.Equals(searchValue))
                {
                    this.itemsToSelect.Push(item);
                    return item;
                }

                System.Collections.IEnumerable itemChildren = this.GetItemChildren(item);
                object selectedItem = this.FindCurrentItemRecursively(currentPath + seperator + itemText, itemChildren, searchValue);

                if (selectedItem != null)
                {
                    this.itemsToSelect.Push(item);
                    return selectedItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Selects the found items along the path, starting from the root container.
        /// </summary>
        private void SelectItemsFromStack()
        {
            this.IsInternalSelection = true;
            RadBreadcrumbBarItem currentParent = this.RootContainer;

            while (this.itemsToSelect.Count > 0 && currentParent != null)
            {
                object item = this.itemsToSelect.Pop();
                currentParent.SelectedItem = item;
                currentParent = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(item) as RadBreadcrumbBarItem;
            }

            if (currentParent != null)
            {
                currentParent.SelectedItem = null;
            }

            this.IsInternalSelection = false;
        }

        /// <summary>
        /// Gets the item children.
        /// </summary>
        /// <param name="currentItem">The current item.</param>
        /// <returns>The items.</returns>
        private System.Collections.IEnumerable GetItemChildren(object currentItem)
        {
            if (currentItem is RadBreadcrumbItem)
            {
                return (currentItem as RadBreadcrumbItem).Items;
            }

            if (this.breadcrumbBar != null)
            {
                RadBreadcrumbBarItem container = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(currentItem) as RadBreadcrumbBarItem;

                if (container != null)
                {
                    return container.Items;
                }
            }

            string hierarchicalSource = this.HierarchicalItemsSource;

            if (string.IsNullOrEmpty(hierarchicalSource))
            {
                if (this.ItemTemplate is HierarchicalDataTemplate)
                {
                    Binding itemsBinding = (this.ItemTemplate as HierarchicalDataTemplate).ItemsSource as Binding;

                    if (itemsBinding != null && itemsBinding.Path != null)
                    {
                        hierarchicalSource = itemsBinding.Path.Path;
                    }
                }
            }

            if (!string.IsNullOrEmpty(hierarchicalSource))
            {
                System.Reflection.PropertyInfo propertyInfo = currentItem.GetType().GetProperty(hierarchicalSource);

                if (propertyInfo != null)
                {
                    return propertyInfo.GetValue(currentItem, null) as System.Collections.IEnumerable;
                }
            }

            return null;
        }
        #endregion // Find items

        #region Events
        /// <summary>
        /// Handles the KeyDown event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void PathTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (!this.IsTextMode)
            {
                return;
            }

            switch (e.Key)
            {
                case Key.Space:
                    int currentPosition = this.pathTextBox.SelectionStart;
                    this.pathTextBox.Text = this.pathTextBox.Text.Insert(currentPosition, " ");
                    this.pathTextBox.SelectionStart = currentPosition + 1;
                    e.Handled = true;
                    break;
                case Key.Up:
                case Key.Down:
                    this.HandleArrowKey(e.Key);
                    e.Handled = true;
                    break;
                case Key.Return:
                    this.CloseTextBox(true);
                    e.Handled = true;
                    break;
                case Key.Escape:
                    this.CloseTextBox(false);
                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        private void PathTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!this.IsTextMode || this.pathTextBox == null)
            {
                return;
            }

            this.FindItemsByPath(this.pathTextBox.Text);
        }

        /// <summary>
        /// Handles the MouseDown event of the TextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void PathTextBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.IsHistoryOpen = false;
        }

        /// <summary>
        ///  Handles the Loaded event of the history split button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnHistoryLoadedLoaded(object sender, RoutedEventArgs e)
        {
            if (this.historySplitButton.DropDownPopup == null || this.historySplitButton.DropDownPopup == null)
            {
                return;
            }
            
            this.historySplitButton.DropDownPopup.PlacementTarget = this.mainGrid;
        }

        /// <summary>
        /// Handles the LostFocus event of the RadSplitButton which is responsible for showing history items.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnHistoryButtonLostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.IsTextMode)
            {
                return;
            }

            DependencyObject focusedElement = FocusManagerHelper.GetFocusedElement(this) as DependencyObject;

            if (focusedElement != null && focusedElement.ParentOfType<RadBreadcrumb>() == this)
            {
                return;
            }

            this.SwitchToPresenterMode();
        }

        /// <summary>
        /// Handles the DropDownClosed event of the history button.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void ObHistoryButtonDropDownClosed(object sender, RoutedEventArgs e)
        {
            this.SelectedHistoryItem = null;
        }

        #endregion //Events

        #region Utilities
        /// <summary>
        /// Makes the breadcrumb logical item visible.
        /// </summary>
        private void SwitchToTextMode()
        {
            if (this.IsTextModeEnabled)
            {
                if (this.pathTextBox != null)
                {
                    this.pathTextBox.Text = this.Path;
                }

                this.lastPath = this.Path;
                this.IsTextMode = true;
                if (this.historySplitButton != null)
                {
                    this.historySplitButton.DropDownWidth = this.ActualWidth;
                }
                this.Dispatcher.BeginInvoke(new Action(() => this.SelectAllText()));
            }

            this.UpdateVisualStates();
        }

        /// <summary>
        /// Sets the root as autocopmlete item.
        /// </summary>
        private void SetRootAsAutocopleteItem()
        {
            if (!this.IsTextMode)
            {
                return;
            }

            this.AutocompleteItems = new ObservableCollection<object>();
            this.AutocompleteItems.Add(new RadBreadcrumbBarItem(RadBreadcrumbItemType.DropDownItem, this) { DropDownHeader = this.RootContainer.TextModePath, IsIconVisible = false });
            this.RootContainer.SelectedItem = null;
            this.IsAutocompleteOpen = true;
        }

        /// <summary>
        /// Restores the breadcrumb visual item.
        /// </summary>
        private void SwitchToPresenterMode()
        {
            this.IsAutocompleteOpen = false;
            this.IsHistoryOpen = false;
            this.IsTextMode = false;

            this.UpdateVisualStates();
        }

        /// <summary>
        /// Gets string which will be shown for the node in the path.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>the display text</returns>
        private string GetItemTextMode(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            RadBreadcrumbItem breadcrumbItem = item as RadBreadcrumbItem;

            if (breadcrumbItem != null)
            {
                return breadcrumbItem.TextModePath;
            }

            if (this.breadcrumbBar != null)
            {
                RadBreadcrumbBarItem container = this.breadcrumbBar.ItemContainerGenerator.ContainerFromItem(item) as RadBreadcrumbBarItem;

                if (container != null)
                {
                    return container.TextModePath;
                }
            }

            if (!string.IsNullOrEmpty(this.TextModePath))
            {
                System.Reflection.PropertyInfo propertyInfo = item.GetType().GetProperty(this.TextModePath);

                if (propertyInfo != null)
                {
                    object value = propertyInfo.GetValue(item, null);

                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }

            return item.ToString();
        }

        /// <summary>
        /// Finds the and show autocomplete items.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="startString">The start string.</param>
        private void FindAndShowAutocompleteItems(RadBreadcrumbBarItem parent, string startString)
        {
            if (!this.IsTextMode || parent == null)
            {
                return;
            }

            this.AutocompleteItems = new ObservableCollection<object>();
            string seperator = !string.IsNullOrEmpty(this.Path) ? this.PathSeparator : string.Empty;

            foreach (object item in parent.Items)
            {
                string itemText = this.GetItemTextMode(item);

                if (itemText != null && itemText.StartsWith(startString, this.StringComparison))
                {
                    string fullPath = parent.FullPath + seperator + itemText;
                    this.AutocompleteItems.Add(new RadBreadcrumbBarItem(RadBreadcrumbItemType.DropDownItem, this) { DropDownHeader = fullPath, IsIconVisible = false, SelectedItem = item });
                }
            }

            this.IsAutocompleteOpen = true;
        }
        #endregion // Utilities

        #region Utility methods

        /// <summary>
        /// When path of an item changes this method modifies all the lists of history items accordingly.
        /// </summary>
        /// <param name="forModifying">for modifying.</param>
        /// <param name="oldValue">old value.</param>
        /// <param name="newValue">new value.</param>
        /// <returns>Modified string.</returns>
        private string ModifyStringOnPathChange(string forModifying, string oldValue, string newValue)
        {
            if (string.IsNullOrEmpty(forModifying))
            {
                return forModifying;
            }

            StringBuilder pathToModify = new StringBuilder();
            List<string> splittedPath = forModifying.Split(this.PathSeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).ToList();

            for (int i = 0; i < splittedPath.Count; i++)
            {
                if (splittedPath[i] != oldValue)
                {
                    pathToModify.Append(splittedPath[i]);
                }
                else
                {
                    pathToModify.Append(newValue);
                }

                if (i < splittedPath.Count - 1)
                {
                    pathToModify.Append(this.PathSeparator);
                }
            }

            return pathToModify.ToString();
        }

        /// <summary>
        /// Handles the arrow key.
        /// </summary>
        /// <param name="key">The key pressed.</param>
        private void HandleArrowKey(Key key)
        {
            this.isArrowSelection = true;

            if (this.IsHistoryOpen)
            {
                this.HandleHistoryArrowKey(key);
            }
            else
            {
                this.HandleAutocompleteArrowKey(key);
            }

            this.isArrowSelection = false;
        }

        /// <summary>
        /// Handles the autocomplete arrow key.
        /// </summary>
        /// <param name="key">The key.</param>
        private void HandleAutocompleteArrowKey(Key key)
        {
            if (!this.IsAutocompleteOpen || this.AutocompleteItems.Count == 0)
            {
                this.FindAndShowAutocompleteItems(this.CurrentContainer, string.Empty);
                return;
            }

            HandleArrowHighlighting(key, this.AutocompleteItems.Select(ai => ai as RadBreadcrumbBarItem).ToList());
            this.SelectedAutocompleteItem = this.AutocompleteItems.Where(ac => ac is RadBreadcrumbBarItem && (ac as RadBreadcrumbBarItem).ShouldHighlight).FirstOrDefault();
        }
        
        /// <summary>
        /// Handles the history arrow key.
        /// </summary>
        /// <param name="key">The key.</param>
        private void HandleHistoryArrowKey(Key key)
        {
            if (key != Key.Down && key != Key.Up)
            {
                return;
            }

            if (this.HistoryItems.Count <= 0)
            {
                return;
            }

            HandleArrowHighlighting(key, this.HistoryItems.Select(hi => hi as RadBreadcrumbBarItem).ToList());
        }

        /// <summary>
        /// Closes the text box editing.
        /// </summary>
        /// <param name="applyChanges">if true apply changes; otherwise revert the chagnes.</param>
        private void CloseTextBox(bool applyChanges)
        {
            RadBreadcrumbBarItem selectedItem = !this.IsHistoryOpen ?
                this.SelectedAutocompleteItem as RadBreadcrumbBarItem
                : this.HistoryItems.Where(hi => hi is RadBreadcrumbBarItem && (hi as RadBreadcrumbBarItem).ShouldHighlight).FirstOrDefault() as RadBreadcrumbBarItem;

            if (!applyChanges)
            {
                if (this.lastPath != null)
                {
                    this.Path = lastPath;
                }
            }
            else if (selectedItem != null && selectedItem.DropDownHeader != null)
            {
                if (selectedItem.SelectedItem != null)
                {
                    this.CurrentItem = selectedItem.SelectedItem;
                }
                else
                {
                    this.Path = selectedItem.DropDownHeader.ToString();
                }

                this.SelectedAutocompleteItem = null;
            }

            if (this.pathTextBox != null)
            {
                this.pathTextBox.Text = this.Path;
            }

            this.SwitchToPresenterMode();
        }

        /// <summary>
        ///  Selects all text in the breadcrumb.
        /// </summary>
        private void SelectAllText()
        {
            if (this.pathTextBox == null)
            {
                return;
            }

            this.pathTextBox.Focus();
            this.pathTextBox.SelectAll();
        }

        /// <summary>
        /// Synchronizes visibility of the icons.
        /// </summary>
        private void SyncTheIconVisibility()
        {
            if (!this.IsIconVisible)
            {
                this.IsCurrentIconVisible = false;
                return;
            }

            if (this.CurrentContainer == null)
            {
                return;
            }

            if (this.CurrentContainer.Image != null)
            {
                this.IsCurrentIconVisible = true;
            }
            else
            {
                this.IsCurrentIconVisible = false;
            }
        }

        /// <summary>
        /// Determines if template is needed. Template is needed only if there are
        /// two or more items to be shown and also there is no other template set for them.
        /// </summary>
        /// <returns><c>true</c> if a template should be generated; otherwise, <c>false</c>.</returns>
        private bool IsTemplateNeeded()
        {
            this.AreThereBreadcrumbItems = this.Header is RadBreadcrumbItem;

            foreach (var item in this.Items)
            {
                if (item is RadBreadcrumbItem)
                {
                    this.AreThereBreadcrumbItems = true;
                    break;
                }
            }

            return this.HeaderMemberPath != null || this.HierarchicalItemsSource != null || this.HierarchicalMemberPath != null || this.AreThereBreadcrumbItems;
        }

        /// <summary>
        /// Updates the visual states.
        /// </summary>
        private void UpdateVisualStates()
        {
            if (this.IsTextModeEnabled)
            {
                VisualStateManager.GoToState(this, "TextModeEnabled", false);

                if (this.IsTextMode)
                {
                    VisualStateManager.GoToState(this, "TextBoxVisibile", false);
                }
                else
                {
                    VisualStateManager.GoToState(this, "ItemsPresenterVisible", false);
                }
            }
            else
            {
                VisualStateManager.GoToState(this, "TextModeDisabled", false);
            }
        }
        
        /// <summary>
        /// Handles the template change.
        /// </summary>
        private void HandleTemplateChange()
        {
            if (!string.IsNullOrEmpty(this.Path))
            {
                this.ShouldFindByPath = false;
                this.Path = string.Empty;
            }

            this.HistoryItems.Clear();
            this.RootContainer = null;

            this.SetCurrentItem(null);
        }

        /// <summary>
        /// Occurs when [size changed event].
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
        private void RadBreadcrumb_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!this.IsTextMode)
            {
                return;
            }

            this.IsAutocompleteOpen = false;

            if (this.historySplitButton == null)
            {
                return;
            }

            this.historySplitButton.DropDownWidth = e.NewSize.Width;
        }
        #endregion // Utility

        #region Properties Changed
        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.SelectedAutocompleteItem"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnSelectedAutoItemChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            RadBreadcrumbBarItem selectedItem = e.NewValue as RadBreadcrumbBarItem;

            if (breadcrumb == null || selectedItem == null || selectedItem.DropDownHeader == null)
            {
                return;
            }

            if (breadcrumb.isArrowSelection)
            {
                breadcrumb.SetTextBoxText(selectedItem.DropDownHeader.ToString());
            }
            else
            {
                if (selectedItem.SelectedItem != null)
                {
                    breadcrumb.CurrentItem = selectedItem.SelectedItem;
                }
                else
                {
                    breadcrumb.Path = selectedItem.DropDownHeader.ToString();
                }

                breadcrumb.SwitchToPresenterMode();
            }
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.SelectedHistoryItem"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnSelectedHistoryItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;

            if (breadcrumb == null || e.NewValue == null || !(e.NewValue is RadBreadcrumbBarItem))
            {
                return;
            }

            breadcrumb.CloseTextBox(true);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.Path"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnPathPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            string newValue = (string)e.NewValue;
            string oldValue = (string)e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnPathChanged(oldValue, newValue);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.PathSeparator"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnPathSeparatorPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            string newValue = (string)e.NewValue;
            string oldValue = (string)e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnPathSeparatorChanged(oldValue, newValue);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.CurrentItem"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnCurrentItemPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            object newValue = e.NewValue;
            object oldValue = e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnCurrentItemChanged(oldValue, newValue);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.IsLinearMode"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnIsLinearPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnIsLinearModeChanged(oldValue, newValue);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.IsIconVisible"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnIsIconVisiblePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnIsIconVisibleChanged(oldValue, newValue);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.IsTextModeEnabled"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnIsTextModeEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnIsTextModeEnabledChanged(oldValue, newValue);
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.IsHistoryEnabled"/> is changed.
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnIsAutomaticHistoryEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = d as RadBreadcrumb;
            bool newValue = (bool)e.NewValue;
            bool oldValue = (bool)e.OldValue;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnIsAutomaticHistoryEnabledChanged(oldValue, newValue);
        }
      
        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.SplitButtonStyle"/> is changed.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnSplitButtonStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = sender as RadBreadcrumb;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnSplitButtonStyleChanged(e.OldValue as Style, e.NewValue as Style);
        }
   
        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.OverflowButtonStyle"/> is changed.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnOverflowStylePropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = sender as RadBreadcrumb;

            if (breadcrumb == null)
            {
                return;
            }

            breadcrumb.OnOverflowButtonStyleChanged(e.OldValue as Style, e.NewValue as Style);
        }

        #endregion // Properties Changed

        #region Property Coersions
        /// <summary>
        /// Coerces <see cref="RadBreadcrumb.IsAutocompleteOpen"/>.
        /// </summary>
        /// <param name="element">The command source.</param>
        /// <param name="baseValue">The value.</param>
        /// <returns>The coerced value.</returns>
        private static object IsAutocompleteOpenPropertyCoerced(DependencyObject element, object baseValue)
        {
            object value = baseValue;
            RadBreadcrumb breadcrumb = element as RadBreadcrumb;

            if (breadcrumb != null && breadcrumb.IsHistoryOpen)
            {
                value = false;
            }

            return value;
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.IsAutocompleteOpen"/> is changed.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnIsAutocompleteOpenPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = sender as RadBreadcrumb;

            if (breadcrumb == null || breadcrumb.popupWrapper == null)
            {
                return;
            }

            breadcrumb.popupWrapper.IsOpen = (bool)e.NewValue;
        }

        /// <summary>
        /// Occurs when <see cref="RadBreadcrumb.IsHistoryOpen"/> is changed.
        /// </summary>
        /// <param name="sender">The <see cref="DependencyObject"/> sender of the event.</param>
        /// <param name="e">The event data.</param>
        private static void OnIsHistoryOpenPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            RadBreadcrumb breadcrumb = sender as RadBreadcrumb;

            if (breadcrumb == null)
            {
                return;
            }

            if ((bool)e.NewValue)
            {
                breadcrumb.SwitchToTextMode();
            }
            else
            {
                if (breadcrumb.IsTextMode)
                {
                    breadcrumb.SelectAllText();
                }
        
                RemoveHighlights(breadcrumb.HistoryItems.Select(hi => hi as RadBreadcrumbBarItem));
            }
        }
        #endregion //Property Coersions

        /// <summary>
        /// Sets the text box text.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        private void SetTextBoxText(string newValue)
        {
            if (this.pathTextBox == null)
            {
                return;
            }

            this.pathTextBox.Text = newValue;
            this.pathTextBox.SelectionStart = this.pathTextBox.Text.Length;
        }
    }   
}

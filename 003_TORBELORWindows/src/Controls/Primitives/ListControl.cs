/*
 * Provides a WPF list base control that wraps items in ListItem containers and keeps a highlighted
 * item separate from the selection. Key presses on the control or on its scroll viewer content go
 * to HandleKeyboardInput and then to a KeyboardNavigation object, whose HighlightedIndexChanged
 * event returns to HighlightedIndexChanged to highlight, optionally select and focus an item.
 * Matches from an AutocompleteBehavior go through OnMatchingItemChanged, and every selection
 * change runs the bound Command. Focus on an item with no container yet is held in itemToFocus
 * until PrepareContainerForItemOverride generates it. OnApplyTemplate must find the scroll viewer
 * first, because CanPerformSelection stays false without a loaded one.
 */
namespace TORBELOR.Windows.Controls.Primitives
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Input;

  /// <summary>
  /// Serves as a base for the ListBox and ComboBox objects. This class can provide multiple items that can optionally have check box controls.
  /// </summary>
  [TemplatePart(Name = ListControl.ScrollViewerName, Type = typeof(ScrollViewer))]
  public class ListControl : ItemsControlSelector, IListControl, ICommandSource, IScrollingServiceCore, IScrollingInfo
  {
    #region Constants
    /// <summary>
    /// GetScrollViewerPart looks up this name; if the template lacks it, scrollViewer stays null,
    /// the IScrollingInfo members report 0 and CanPerformSelection returns false.
    /// </summary>
    internal const string ScrollViewerName = "PART_ScrollViewer";
    #endregion Constants

    #region Static fields

    /// <summary>
    ///   <see cref="DependencyProperty"/> for <see cref="CanAutocompleteSelectItems"/>.
    /// </summary>
    public static readonly DependencyProperty CanAutocompleteSelectItemsProperty = DependencyProperty.Register(
        "CanAutocompleteSelectItems",
        typeof(bool?),
        typeof(ListControl),
        new PropertyMetadata(null, null));

    /// <summary>
    ///   <see cref="DependencyProperty"/> for <see cref="TextSearchMode"/>.
    /// </summary>
    public static readonly DependencyProperty TextSearchModeProperty = DependencyProperty.Register("TextSearchMode", typeof(TextSearchMode), typeof(ListControl), new PropertyMetadata(TextSearchMode.StartsWith, OnTextSearchModeChanged));

    /// <summary>
    ///   <see cref="DependencyProperty"/> for <see cref="CanAutocompleteSelectPartialMatches"/>.
    /// </summary>
    public static readonly DependencyProperty CanAutocompleteSelectPartialMatchesProperty = DependencyProperty.Register("CanAutocompleteSelectPartialMatches", typeof(bool), typeof(ListControl), new PropertyMetadata(true));

    /// <summary>
    ///   <see cref="DependencyProperty"/> for <see cref="TypedText"/>.
    /// </summary>
    public static readonly DependencyProperty TypedTextProperty = DependencyProperty.Register("TypedText", typeof(string), typeof(ListControl), new PropertyMetadata(string.Empty, OnTypedTextChanged));

    /// <summary>
    ///   Gets an instance of the <see cref="RoutedUICommand"/> method that selects all the items in the current <see cref="ListControl"/>.
    /// </summary>
    public static RoutedUICommand SelectAllCommand { get; private set; }

    /// <summary>
    /// Identifies the Command dependency property.
    /// </summary>
    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.Register(
        "Command",
        typeof(ICommand),
        typeof(ListControl),
        new PropertyMetadata(OnCommandChanged));

    /// <summary>
    /// Identifies the CommandParameter dependency property.
    /// </summary>
    public static readonly DependencyProperty CommandParameterProperty =
        DependencyProperty.Register(
        "CommandParameter",
        typeof(object),
        typeof(ListControl),
        new PropertyMetadata(OnCommandParameterChanged));

    /// <summary>
    /// Identifies the CommandTarget dependency property.
    /// </summary>
    public static readonly DependencyProperty CommandTargetProperty =
        DependencyProperty.Register(
        "CommandTarget",
        typeof(IInputElement),
        typeof(ListControl),
        new PropertyMetadata(OnCommandTargetChanged));

    /// <summary>
    ///   <see cref="DependencyProperty"/> for <see cref="CanKeyboardNavigationSelectItems"/>.
    /// </summary>
    public static readonly DependencyProperty CanListControlKeyboardNavigationSelectItemsProperty = DependencyProperty.Register(
        "CanKeyboardNavigationSelectItems",
        typeof(bool?),
        typeof(ListControl));
    #endregion Static fields

    #region Instance Fields
    /// <summary>
    /// Set by FocusItem when the item has no container yet, and consumed by
    /// PrepareContainerForItemOverride once that container is generated; cleared after a successful
    /// focus.
    /// </summary>
    private object itemToFocus;
    /// <summary>
    /// Null until OnApplyTemplate runs InitializeScrollViewer, or when the template has no matching
    /// part.
    /// </summary>
    private ScrollViewer scrollViewer;
    /// <summary>
    /// The same delegate instance is kept so ChangeCommand can unsubscribe it from the old command.
    /// </summary>
    private EventHandler canExecuteChangedEventHandler;
    /// <summary>
    /// Read and written through HighlightedItem so the previous container loses its highlight
    /// before the new one gets it.
    /// </summary>
    private object highlightedItem;
    /// <summary>
    /// Stays null until a subclass assigns AutocompleteBehavior; every handler that uses it first
    /// checks for null.
    /// </summary>
    private AutocompleteBehavior autocompleteBehavior;
    private KeyboardNavigation keyboardNavigation;
    private Internal.PanelHelper panelHelper;
    #endregion Instance Fields

    /// <summary>
    ///   Initializes static properties of the <see cref="ListControl"/> class.
    /// </summary>
    static ListControl()
    {
      // Makes the theme's style keyed on ListControl the default style for this type.
      DefaultStyleKeyProperty.OverrideMetadata(typeof(ListControl), new FrameworkPropertyMetadata(typeof(ListControl)));
      SelectAllCommand = new RoutedUICommand("SelectAllCommand", "SelectAllCommand", typeof(ListControl));
      // Registered once per class, so every ListControl instance handles SelectAllCommand without
      // its own binding; CanExecute follows IsEnabled.
      CommandManager.RegisterClassCommandBinding(
           typeof(ListControl),
           new CommandBinding(SelectAllCommand, OnSelectAllExecuted, OnCanSelectAllExecuted));
    }

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ListControl"/> class.
    /// </summary>
    public ListControl()
    {
      this.IsTextSearchEnabled = true;
      // The IsIndexSelectable method is passed as the navigator's selectability test.
      this.keyboardNavigation = new KeyboardNavigation(this, this.IsIndexSelectable);
      // Navigation results come back to HighlightedIndexChanged, which highlights, maybe selects
      // and focuses the item.
      this.keyboardNavigation.HighlightedIndexChanged += this.OnKeyboardNavigationHighlightedIndexChanged;
      // Methods are passed as delegates, so grouping state, the items panel and
      // CanPerformSelection are read when the helper calls them, not fixed at construction.
      this.panelHelper = new Internal.PanelHelper(new Internal.GroupingHelper(this.Items, this.IsGroupingActive, this.GetItemsPanel), this.CanPerformSelection, this.GetItemsPanel, this, this);
      this.KeyDown += this.OnKeyDown;
      // A change in generator status can be the moment selection becomes possible; see
      // OnItemContainerGeneratorStatusChanged.
      this.ItemContainerGenerator.StatusChanged += this.OnItemContainerGeneratorStatusChanged;
    }
    #endregion Constructors

    #region Properties

    /// <summary>
    ///   Gets or sets a value indicating whether the selection can be changed by autocomplete. This is a dependency property.
    /// </summary>
    /// <value>
    ///   <c>true</c> if the selection can be changed by autocomplete; otherwise, <c>false</c>.
    /// </value>
    public bool? CanAutocompleteSelectItems
    {
      get { return (bool?)this.GetValue(CanAutocompleteSelectItemsProperty); }
      set { this.SetValue(CanAutocompleteSelectItemsProperty, value); }
    }

    /// <summary>
    ///   Gets or sets a value indicating whether the selection can be changed by autocomplete, when the match is not full. This is a dependency property.
    /// </summary>
    /// <value>
    ///   <c>true</c> if the selection can be changed by autocomplete; otherwise, <c>false</c>.
    /// </value>
    public bool CanAutocompleteSelectPartialMatches
    {
      get { return (bool)this.GetValue(CanAutocompleteSelectPartialMatchesProperty); }
      set { this.SetValue(CanAutocompleteSelectPartialMatchesProperty, value); }
    }

    /// <summary>
    ///   Gets or sets a value indicating how autocompletion is performed. This is a dependency property.
    /// </summary>
    /// <value>One of the <see cref="TextSearchMode"/> values</value>
    public TextSearchMode TextSearchMode
    {
      get { return (TextSearchMode)this.GetValue(TextSearchModeProperty); }
      set { this.SetValue(TextSearchModeProperty, value); }
    }

    /// <summary>
    /// Null means CanKeyboardNavigationSelectItemsInternal decides: navigation only highlights
    /// while the items host is visible and selects when it is hidden.
    /// </summary>
    public bool? CanKeyboardNavigationSelectItems
    {
      get { return (bool?)this.GetValue(CanListControlKeyboardNavigationSelectItemsProperty); }
      set { this.SetValue(CanListControlKeyboardNavigationSelectItemsProperty, value); }
    }

    /// <summary>
    ///   Gets or sets the text the user typed so far.
    /// </summary>
    /// <value>The text the user typed so far.</value>
    public string TypedText
    {
      get { return (string)this.GetValue(TypedTextProperty); }
      set { this.SetValue(TypedTextProperty, value); }
    }

    /// <summary>
    /// Gets or sets the Command to execute.
    /// </summary>
    [TypeConverter(typeof(CommandConverter))]
    public ICommand Command
    {
      get { return (ICommand)GetValue(CommandProperty); }
      set { this.SetValue(CommandProperty, value); }
    }

    /// <summary>
    /// Gets or sets the parameter to pass to the Command property.
    /// </summary>
    public object CommandParameter
    {
      get { return GetValue(CommandParameterProperty); }
      set { this.SetValue(CommandParameterProperty, value); }
    }

    /// <summary>
    /// Gets or sets the element on which to raise the specified command.
    /// </summary>
    public IInputElement CommandTarget
    {
      get { return (IInputElement)this.GetValue(CommandTargetProperty); }
      set { this.SetValue(CommandTargetProperty, value); }
    }

    /// <summary>
    /// Gets a value indicating whether the autocomplete feature can execute and update the selection.
    /// </summary>
    /// <value>
    ///   <c>true</c> if value can be editted; otherwise, <c>false</c>.
    /// </value>
    internal virtual bool CanAutocompleteSelectItemsInternal => (this.CanAutocompleteSelectItems.HasValue ? this.CanAutocompleteSelectItems.Value : true) || !this.IsItemsHostVisible;

    /// <summary>
    /// Null before the template is applied; callers such as the IScrollingInfo members check for
    /// that.
    /// </summary>
    internal ScrollViewer ScrollViewer
    {
      get { return this.scrollViewer; }
    }

    internal Internal.PanelHelper PanelHelper { get => this.panelHelper; set => this.panelHelper = value; }

    /// <summary>
    /// Gets a value indicating whether the autocomplete feature can execute and update the selection with partial match.
    /// </summary>
    /// <value>
    ///   <c>true</c> if value can be editted; otherwise, <c>false</c>.
    /// </value>
    internal virtual bool CanAutocompleteSelectPartialMatchesInternal => this.CanAutocompleteSelectPartialMatches || !this.IsItemsHostVisible;

    /// <summary>
    ///   Gets a value indicating whether the items control is visible.
    /// </summary>
    /// <value>
    ///   <c>true</c> if items control is visible; otherwise, <c>false</c>.
    /// </value>
    protected virtual bool IsItemsHostVisible
    {
      // Always true here; when a subclass returns false, both autocomplete checks allow selection
      // and keyboard navigation selects by default.
      get { return true; }
    }

    /// <summary>
    /// Highlighting is only visual and leaves SelectedItems unchanged; it marks the container and
    /// scrolls it into view.
    /// </summary>
    protected internal object HighlightedItem
    {
      get { return this.highlightedItem; }

      set
      {
        // Reference comparison: setting the same item again does nothing, so it is not scrolled
        // into view a second time.
        if (this.highlightedItem != value)
        {
          // Must run before the assignment, because it finds the container through the old value.
          this.RemoveHighlightOnCurrentContainer();
          this.highlightedItem = value;
          this.HighlightCurrentContainer();
        }
      }
    }

    protected KeyboardNavigation KeyboardNavigation
    {
      get => this.keyboardNavigation;
      private set => this.keyboardNavigation = value;
    }

    protected AutocompleteBehavior AutocompleteBehavior
    {
      get
      {
        return this.autocompleteBehavior;
      }

      set
      {
        // Handlers are removed from the previous behavior so its events no longer reach this
        // control after the swap.
        if (this.autocompleteBehavior != null)
        {
          this.autocompleteBehavior.MatchingItemChanged -= this.OnAutocompleteBehavior_MatchingItemChanged;
          this.autocompleteBehavior.CurrentTextChanged -= this.OnAutocompleteBehavior_TypedTextChanged;
        }

        this.autocompleteBehavior = value;
        this.autocompleteBehavior.MatchingItemChanged += this.OnAutocompleteBehavior_MatchingItemChanged;
        this.autocompleteBehavior.CurrentTextChanged += this.OnAutocompleteBehavior_TypedTextChanged;
      }
    }
    #endregion Properties

    #region Private properties
    /// <summary>
    /// Used to skip scroll viewer wiring in the designer.
    /// </summary>
    private bool IsInDesignMode
    {
      get { return DesignerProperties.GetIsInDesignMode(this); }
    }
    #endregion Private properties

    /// <summary>
    /// Returns -1 when nothing is highlighted, and also when the highlighted item is no longer in
    /// Items, since IndexOf gives -1 then.
    /// </summary>
    public int HighlightedIndex
    {
      get
      {
        if (this.highlightedItem == null)
        {
          return -1;
        }

        return this.Items.IndexOf(this.highlightedItem);
      }
    }

    #region Protected methods

    public override void OnApplyTemplate()
    {
      base.OnApplyTemplate();
      // Runs after the base applies the template, so the scroll viewer part exists when looked up;
      // each re-templating looks it up again.
      this.InitializeScrollViewer();
    }

    /// <summary>
    /// Prepares the specified element to display the specified item.
    /// </summary>
    /// <param name="element">Element used to display the specified item.</param>
    /// <param name="item">Specified item.</param>
    protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
    {
      base.PrepareContainerForItemOverride(element, item);
      var listItem = element as ListItem;
      if (listItem != null)
      {
        StyleManager.SetThemeFromParent(listItem, this);

        // Connects the container to this control's selection machinery;
        // ClearContainerForItemOverride removes both links.
        listItem.SelectionHelper = this.SelectionHelper;
        listItem.ParentSelector = this;

        // A container that is already selected, for example an item that is its own container, is
        // pushed into the selection, so the container's state wins over SelectedItems.
        if (listItem.IsSelected)
        {
          this.SelectionHelper.UpdateSelection(listItem, true);
        }
        else
        {
          // Otherwise the container's IsSelected is synced from SelectedItems, assigned while an
          // InternalScope is set on the container and disposed right after.
          using (var scope = listItem.InternalScope = new InternalScope())
          {
            listItem.IsSelected = this.SelectedItems.Contains(item);
          }
        }

        // Finishes a focus deferred by FocusItem once the container for that item is generated.
        if (this.itemToFocus != null && item == this.itemToFocus)
        {
          this.FocusItem(item);
        }
      }
    }

    /// <summary>
    /// Clears the container for an item.
    /// </summary>
    /// <param name="element">Container element.</param>
    /// <param name="item">Item.</param>
    protected override void ClearContainerForItemOverride(DependencyObject element, object item)
    {
      base.ClearContainerForItemOverride(element, item);
      var listItem = element as ListItem;
      if (listItem != null)
      {
        listItem.SelectionHelper = null;
        listItem.ParentSelector = null;
        // Clearing the local IsSelected and IsEnabled values keeps a reused container from
        // carrying the previous item's state.
        this.ClearContainerStates(listItem);
      }
    }

    protected virtual void ClearContainerStates(FrameworkElement container)
    {
      // The cast assumes a ListItem; the only caller shown passes one after its own type check.
      ListItem listItem = (ListItem)container;
      listItem.ClearValue(ListItem.IsSelectedProperty);
      listItem.ClearValue(UIElement.IsEnabledProperty);
    }

    private void OnItemContainerGeneratorStatusChanged(object sender, EventArgs e)
    {
      // Deferred work in both helpers resumes only once the scroll viewer is loaded and containers
      // are ready.
      if (this.CanPerformSelection())
      {
        this.panelHelper.ResumeExecution();
        this.SelectionHelper.ResumeExecution();
      }
    }

    /// <summary>
    /// Works from the focused container's index; if focus is not on an item container of this
    /// control, no key is handled and false is returned. For example, with index 3 focused, Down
    /// calls NavigateNext(3, 1, Down).
    /// </summary>
    protected virtual bool HandleKeyboardInput(Key key)
    {
      int focusedIndex = this.GetIndexForFocusedElement();
      if (focusedIndex > -1)
      {
        switch (key)
        {
          case Key.Space:
            // Space re-navigates to the focused index with Key.Space, which makes
            // HighlightedIndexChanged select it.
            this.keyboardNavigation.NavigateToIndex(focusedIndex, key);
            return true;

          case Key.Up:
            this.keyboardNavigation.NavigatePrevious(focusedIndex, 1, key);
            return true;

          case Key.Down:
            this.keyboardNavigation.NavigateNext(focusedIndex, 1, key);
            return true;

          case Key.PageUp:
            // Page keys pass Key.None, so the target is selected only when
            // CanKeyboardNavigationSelectItemsInternal is true.
            this.keyboardNavigation.NavigateToIndex(this.panelHelper.GetPageUpIndex(focusedIndex), Key.None);
            return true;

          case Key.PageDown:
            this.keyboardNavigation.NavigateToIndex(this.panelHelper.GetPageDownIndex(focusedIndex), Key.None);
            return true;

          case Key.Home:
            this.keyboardNavigation.NavigateFirst(key);
            return true;

          case Key.End:
            this.keyboardNavigation.NavigateLast(key);
            return true;
        }
      }

      return false;
    }

    protected internal virtual void HighlightedIndexChanged(int index, Key key = Key.None)
    {
      // Index -1 yields a null item and, from ContainerFromIndex, no container.
      var item = index >= 0 ? this.Items[index] : null;
      var container = this.ItemContainerGenerator.ContainerFromIndex(index);
      this.HighlightedItem = item;

      // Select item if there is no container or key is space, enter or return
      if (this.CanKeyboardNavigationSelectItemsInternal || key == Key.Space || (key == Key.Return || key == Key.Return))
      {
        // Without a container, for example a virtualized item, the item is selected directly; with
        // one, the change is handled like a left click on that container.
        if (container == null)
        {
          this.SelectionHelper.SelectItems(new[] { item });
        }
        else
        {
          this.SelectionHelper.UpdateSelectionOnUserInteraction(container, SelectionMouseState.Left);
        }
      }

      // Focuses the container, or stores the item in itemToFocus if it has none yet.
      this.FocusItem(item);
    }

    /// <summary>
    /// An explicit CanKeyboardNavigationSelectItems wins; otherwise false while the items host is
    /// visible and true while it is hidden.
    /// </summary>
    internal virtual bool CanKeyboardNavigationSelectItemsInternal => this.CanKeyboardNavigationSelectItems.HasValue ? this.CanKeyboardNavigationSelectItems.Value : this.IsItemsHostVisible ? false : true;

    protected virtual void OnMatchingItemChanged()
    {
      if (this.AutocompleteBehavior != null)
      {
        var item = this.autocompleteBehavior.MatchingItem;
        // Outside Multiple mode, when autocomplete may select and partial matches are allowed or
        // the match is full, the item replaces the selection and is focused. In Multiple mode it
        // is added to the selection instead. Both checks pass whenever IsItemsHostVisible is
        // false.
        if (this.CanAutocompleteSelectItemsInternal)
        {
          if (this.CanAutocompleteSelectPartialMatchesInternal || this.autocompleteBehavior.IsFullMatch(item))
          {
            if (this.SelectionMode == System.Windows.Controls.SelectionMode.Multiple)
            {
              this.SelectionHelper.AddToSelection(new[] { item });
            }
            else
            {
              this.SelectionHelper.SelectItems(new[] { item });
            }

            this.FocusItem(item);
          }
          else
          {
            // When partial matches are not allowed and the match is partial, the item still
            // replaces the selection but is not focused.
            this.SelectionHelper.SelectItems(new[] { item });
          }
        }
        else
        {
          // When autocomplete may not select, the match is only scrolled to and focused; an item
          // not in Items is ignored.
          var index = this.Items.IndexOf(item);
          if (index == -1)
          {
            return;
          }

          this.ScrollIntoView(index);
          this.FocusItem(item);
        }
      }
    }

    /// <summary>
    ///   Updates the  TypedText dependency property with the corresponding value from the autocompletion object.
    /// </summary>
    protected virtual void OnAutocompleteBehaviorTypedTextChanged()
    {
      if (this.AutocompleteBehavior != null)
      {
        // Writing TypedText runs OnTypedTextChanged, which passes the same text back to the
        // behavior through SetCurrentText.
        this.SetValue(TypedTextProperty, this.AutocompleteBehavior.CurrentText);
      }
    }

    protected override DependencyObject GetContainerForItemOverride()
    {
      return new ListItem();
    }

    protected override bool IsItemItsOwnContainerOverride(object item)
    {
      // Items that are already ListItem instances serve as their own containers; everything else
      // is wrapped by GetContainerForItemOverride.
      return item is ListItem;
    }

    protected override void OnSelectionChanged(SelectionChangedEventArgs e)
    {
      base.OnSelectionChanged(e);
      // The highlight moves to SelectedItem before added and removed containers are updated.
      this.HighlightedItem = this.SelectedItem;

      foreach (var item in e.AddedItems)
      {
        this.UpdateHighlightOnContainer(item, true);
      }

      foreach (var item in e.RemovedItems)
      {
        this.UpdateHighlightOnContainer(item, false);
      }

      // Every selection change runs Command, whether it came from the user, autocomplete or
      // SelectAll.
      this.ExecuteCommand();
    }

    protected override bool IsIndexSelectable(int index)
    {
      // Out-of-range indexes are not selectable; for example, with 5 items index 5 returns false.
      // An in-range index with no container, such as a virtualized one, counts as selectable.
      if (this.Items.Count > index && index > -1)
      {
        var container = this.ContainerFromIndex(index) as ListItem;
        return container == null || container.IsEnabled;
      }

      return false;
    }

    protected override void OnSelectionModeChanged()
    {
      base.OnSelectionModeChanged();
      // Sets a local value, so switching to multiple selection turns autocomplete selection off
      // and replaces any value set earlier.
      this.CanAutocompleteSelectItems = !this.SelectionBehavior.CanSelectMultiple;
    }

    protected override bool CanPerformSelection()
    {
      var scrollViewerLoaded = this.scrollViewer != null && this.scrollViewer.IsLoaded;
      // Needs the base condition, a loaded scroll viewer, and either a virtualizing panel still
      // generating containers or generation finished.
      return base.CanPerformSelection()
        && scrollViewerLoaded
        && ((this.GetItemsPanel() as VirtualizingPanel) != null && this.ItemContainerGenerator.Status == GeneratorStatus.GeneratingContainers
          || this.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated);
    }

    protected virtual ScrollViewer GetScrollViewerPart()
    {
      return this.GetTemplateChild(ScrollViewerName) as ScrollViewer;
    }

    /// <summary>
    /// Focus moves only when nothing in the element's focus scope is focused, or when focus is on
    /// neither this control nor anything inside the element.
    /// </summary>
    internal void FocusElement(UIElement element)
    {
      UIElement focusedElement = FocusManagerHelper.GetFocusedElement(element) as UIElement;
      if (focusedElement == null || (focusedElement != this && !element.IsAncestorOf(focusedElement)))
      {
        element.Focus();
      }
    }

    /// <summary>
    /// Focuses and scrolls to the container if it exists; otherwise the item is remembered so
    /// PrepareContainerForItemOverride can focus it later.
    /// </summary>
    internal void FocusItem(object item)
    {
      var container = this.ItemContainerGenerator.ContainerFromItem(item) as ListItem;
      if (container != null)
      {
        this.FocusElement(container);
        container.BringIntoView();
        this.itemToFocus = null;
      }
      else
      {
        this.itemToFocus = item;
      }
    }

    #endregion Protected methods

    #region Public methods

    public void ScrollIntoView(object item)
    {
      // A ListItem passed directly is located by its container index; any other item is located by
      // its position in Items.
      if (this.IsItemItsOwnContainerOverride(item))
      {
        this.ScrollIntoView(this.ItemContainerGenerator.IndexFromContainer((DependencyObject)item));
      }
      else
      {
        this.ScrollIntoView(this.Items.IndexOf(item));
      }
    }

    public void ScrollIntoView(int index)
    {
      // Scrolling goes through the panel helper, which resolves the index against the current
      // items panel.
      this.panelHelper.MakeVisible(index);
    }
    #endregion Public methods

    #region IScrollingInfo
    /// <summary>
    /// All the IScrollingInfo sizes and offsets return 0 until the template supplies a scroll
    /// viewer.
    /// </summary>
    double IScrollingInfo.ViewportHeight
    {
      get
      {
        if (this.ScrollViewer == null)
        {
          return 0;
        }

        return this.ScrollViewer.ViewportHeight;
      }
    }

    double IScrollingInfo.ViewportWidth
    {
      get
      {
        if (this.ScrollViewer == null)
        {
          return 0;
        }

        return this.ScrollViewer.ViewportWidth;
      }
    }

    double IScrollingInfo.HorizontalOffset
    {
      get
      {
        if (this.ScrollViewer == null)
        {
          return 0;
        }

        return this.ScrollViewer.HorizontalOffset;
      }
    }

    double IScrollingInfo.VerticalOffset
    {
      get
      {
        if (this.ScrollViewer == null)
        {
          return 0;
        }

        return this.ScrollViewer.VerticalOffset;
      }
    }

    double IScrollingInfo.ExtentHeight
    {
      get
      {
        if (this.ScrollViewer == null)
        {
          return 0;
        }

        return this.ScrollViewer.ExtentHeight;
      }
    }

    double IScrollingInfo.ExtentWidth
    {
      get
      {
        if (this.ScrollViewer == null)
        {
          return 0;
        }

        return this.ScrollViewer.ExtentWidth;
      }
    }

    internal int GetIndexForFocusedElement()
    {
      // IndexFromContainer returns -1 when the focused element is a child inside a container
      // rather than the container itself, so keyboard handling is then skipped.
      UIElement focusedElement = FocusManagerHelper.GetFocusedElement(this) as UIElement;
      if (focusedElement != null && this.IsAncestorOf(focusedElement))
      {
        return this.ItemContainerGenerator.IndexFromContainer(focusedElement);
      }

      return -1;
    }

    Point IScrollingInfo.TransformFromDropTargetToViewPort(Point positionInDropTarget)
    {
      // Converts a point from this control's coordinates into the scroll viewer's.
      return this.TranslatePoint(positionInDropTarget, this.ScrollViewer);
    }

    void IScrollingServiceCore.ScrollVertical(double offsetY)
    {
      // Skips the call when the offset is already the requested one.
      if (this.ScrollViewer != null && this.ScrollViewer.VerticalOffset != offsetY)
      {
        this.ScrollViewer.ScrollToVerticalOffset(offsetY);
      }
    }

    void IScrollingServiceCore.ScrollHorizontal(double offsetX)
    {
      if (this.ScrollViewer != null && this.ScrollViewer.HorizontalOffset != offsetX)
      {
        this.ScrollViewer.ScrollToHorizontalOffset(offsetX);
      }
    }
    #endregion IScrollingInfo

    #region PropertyChanged Handler
    /// <summary>
    /// These static callbacks only forward to the instance that owns the changed property.
    /// </summary>
    private static void OnTextSearchModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as ListControl).OnTextSearchModeChanged();
    }

    private static void OnTypedTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as ListControl).OnTypedTextChanged();
    }

    private static void OnCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as ListControl).ChangeCommand((ICommand)e.OldValue, (ICommand)e.NewValue);
    }

    private static void OnCommandParameterChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as ListControl).UpdateCanExecuteState();
    }

    private static void OnCommandTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      (d as ListControl).UpdateCanExecuteState();
    }

    #endregion PropertyChanged Handler

    #region Private methods

    private void UpdateHighlightOnContainer(object item, bool isHighlighted)
    {
      // Items without a container, for example virtualized ones, are left unchanged.
      var container = this.ContainerFromItemOrContainer(item) as ListItem;
      if (container != null)
      {
        container.IsHighlighted = isHighlighted;
      }
    }

    /// <summary>
    /// Pushes text set from outside, for example through a binding, into the behavior; does nothing
    /// while no behavior is assigned.
    /// </summary>
    private void OnTypedTextChanged()
    {
      if (this.AutocompleteBehavior != null)
      {
        this.AutocompleteBehavior.SetCurrentText(this.TypedText);
      }
    }

    private void HighlightCurrentContainer()
    {
      if (this.highlightedItem != null)
      {
        // Scrolls first so the container can exist before its highlight is set.
        this.panelHelper.MakeVisible(this.Items.IndexOf(this.highlightedItem));
        this.UpdateHighlightOnContainer(this.highlightedItem, true);
      }
    }

    /// <summary>
    ///   Performs actions when the <see cref="TextSearchMode"/> dependency property is changed.
    /// </summary>
    private void OnTextSearchModeChanged()
    {
      if (this.AutocompleteBehavior != null)
      {
        this.AutocompleteBehavior.TextSearchMode = this.TextSearchMode;
      }
    }

    #endregion Private methods

    private void OnAutocompleteBehavior_MatchingItemChanged(object sender, EventArgs e)
    {
      this.OnMatchingItemChanged();
    }

    private void OnAutocompleteBehavior_TypedTextChanged(object sender, EventArgs e)
    {
      this.OnAutocompleteBehaviorTypedTextChanged();
    }

    private void RemoveHighlightOnCurrentContainer()
    {
      if (this.highlightedItem != null)
      {
        this.UpdateHighlightOnContainer(this.highlightedItem, false);
      }
    }

    private void CanExecuteChanged(object sender, EventArgs e)
    {
      this.UpdateCanExecuteState();
    }

    /// <summary>
    /// IsEnabled mirrors the command's CanExecute for the current parameter and target; with no
    /// command the control is enabled again. This assigns a local value over any earlier one.
    /// </summary>
    private void UpdateCanExecuteState()
    {
      if (this.Command != null)
      {
        var routed = this.Command as RoutedCommand;
        if (routed == null)
        {
          this.IsEnabled = this.CommandCanExecute(this.Command);
        }
        else
        {
          this.IsEnabled = this.CommandCanExecute(routed);
        }
      }
      else
      {
        this.IsEnabled = true;
      }
    }

    /// <summary>
    /// Unsubscribes from the old command before subscribing to the new one, so only one command's
    /// CanExecuteChanged updates IsEnabled at a time.
    /// </summary>
    private void ChangeCommand(ICommand oldCommand, ICommand newCommand)
    {
      if (oldCommand != null && this.canExecuteChangedEventHandler != null)
      {
        oldCommand.CanExecuteChanged -= this.canExecuteChangedEventHandler;
        this.canExecuteChangedEventHandler = null;
      }

      if (newCommand != null)
      {
        this.canExecuteChangedEventHandler = new EventHandler(this.CanExecuteChanged);
        newCommand.CanExecuteChanged += this.canExecuteChangedEventHandler;
      }

      this.UpdateCanExecuteState();
    }

    private void ExecuteCommand()
    {
      (this.ReadLocalValue(CommandParameterProperty) as BindingExpression)?.UpdateSource();
      var routed = this.Command as RoutedCommand;
      if (routed != null)
      {
        if (this.CommandCanExecute(routed))
        {
          // A routed command targets CommandTarget, or this control when none is set, matching
          // CommandCanExecute.
          routed.Execute(this.CommandParameter, this.CommandTarget ?? this);
        }
      }
      else
      {
        var command = this.Command;
        if (command != null && this.CommandCanExecute(command))
        {
          command.Execute(this.CommandParameter);
        }
      }
    }

    private bool CommandCanExecute(ICommand command)
    {
      return command.CanExecute(this.CommandParameter);
    }

    private bool CommandCanExecute(RoutedCommand routedCommand)
    {
      return routedCommand.CanExecute(this.CommandParameter, this.CommandTarget ?? this);
    }

    private void OnKeyboardNavigationHighlightedIndexChanged(object sender, KeyboardNavigationEventArgs e)
    {
      this.HighlightedIndexChanged(e.HighlightedIndex, e.Key);
    }

    private void InitializeScrollViewer()
    {
      // Called from OnApplyTemplate; in the designer the part is stored but nothing is attached to
      // it.
      this.scrollViewer = this.GetScrollViewerPart();
      if (this.scrollViewer != null && !this.IsInDesignMode)
      {
        this.scrollViewer.Loaded += this.OnScrollViewerLoaded;
        if (this.scrollViewer.Content != null)
        {
          var content = (this.scrollViewer.Content as FrameworkElement);
          // Removing the handler before adding it keeps one registration when the template is
          // applied again.
          content.RemoveHandler(KeyDownEvent, new KeyEventHandler(this.OnScrollViewerKeyDown));
          content.AddHandler(KeyDownEvent, new KeyEventHandler(this.OnScrollViewerKeyDown), true);
        }
      }
    }

    private void OnScrollViewerLoaded(object sender, RoutedEventArgs e)
    {
      // Same resume step as for generator status changes, since the scroll viewer loading may be
      // the last missing condition.
      if (this.CanPerformSelection())
      {
        this.panelHelper.ResumeExecution();
        this.SelectionHelper.ResumeExecution();
      }
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
      // Keys on the control itself are handled only while the items host is visible; the scroll
      // viewer content handler has no such check.
      if (this.IsItemsHostVisible && !e.Handled)
      {
        e.Handled = this.HandleKeyboardInput(e.Key);
      }
    }

    private void OnScrollViewerKeyDown(object sender, KeyEventArgs e)
    {
      if (!e.Handled)
      {
        e.Handled = this.HandleKeyboardInput(e.Key);
      }
    }

    private static void OnSelectAllExecuted(object sender, ExecutedRoutedEventArgs e)
    {
      (sender as ListControl).OnSelectAll();
    }

    private static void OnCanSelectAllExecuted(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = (sender as ListControl).CanOnSelectAll();
    }

    private void OnSelectAll()
    {
      if (this.SelectionMode != System.Windows.Controls.SelectionMode.Single)
      {
        // Adds only items not yet selected; for example, with 5 items and 2 selected, 3 are added.
        // Single mode does nothing.
        var itemsToSelect = this.Items.OfType<object>().Except(this.SelectedItems.OfType<object>()).ToArray();
        this.SelectionHelper.AddToSelection(itemsToSelect);
      }
    }

    private bool CanOnSelectAll()
    {
      return this.IsEnabled;
    }

    IList IListControl.Items
    {
      get { return this.Items; }
    }

    /// <summary>
    /// Passed as a delegate to GroupingHelper so the current grouping state is read on each call.
    /// </summary>
    private bool IsGroupingActive() => this.IsGrouping;

    /// <summary>
    /// Lets other internal code reach one control's protected selection helper and keyboard
    /// navigation through a single wrapper object.
    /// </summary>
    internal class InternalListControlPartAccessor
    {
      private ListControl listControl;

      public InternalListControlPartAccessor(ListControl listControl)
      {
        this.listControl = listControl;
      }

      public void AddToSelection(object[] items)
      {
        this.listControl.SelectionHelper.AddToSelection(items);
      }

      public void SelectItems(object[] items)
      {
        this.listControl.SelectionHelper.SelectItems(items);
      }

      public KeyboardNavigation ListControlKeyboardNavigation => this.listControl.KeyboardNavigation;
    }
  }
}

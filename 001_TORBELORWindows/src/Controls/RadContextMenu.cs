/*
 * Implements a shortcut menu that is attached to elements through the ContextMenu attached
 * property. On each attached element it listens for tap-and-hold and for a configurable event,
 * which is either a routed event found by name on the element's type chain or a CLR event wired
 * through reflection. When that event fires and the required modifier keys are down, it sets
 * IsOpen. The IsOpen change callback does all opening and closing work: it resolves the placement
 * target, binds the DataContext, raises a cancellable Opening event, closes the previously opened
 * menu, and shows the menu in a Popup it builds for itself, in an IPopupHost, or in place when it
 * already has a parent. Command, click, Opened and Closed events that reach the menu are raised
 * again on the placement target.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Threading;
using TORBELOR.Windows.Automation.Peers;
using TORBELOR.Windows.Data;
using TORBELOR.Windows.Input.Touch;
using TORBELORToolboxCategoryAttribute = TORBELOR.Windows.Controls.TORBELORToolboxCategoryAttribute;


namespace TORBELOR.Windows.Controls 
{
    /// <summary>
    /// Defines a menu that appears when the user requests a shortcut menu by right-clicking the mouse. Once the menu appears,
    /// the user can choose an item from the menu. You can attach this menu to any UIElement, including the whole window to get a window context menu.
    /// </summary>
    [TORBELORToolboxCategory("Navigation")]
    [StyleTypedProperty(Property = "ItemContainerStyle", StyleTargetType = typeof(RadMenuItem))]
    [DefaultProperty("IsOpen")]
    [DefaultEvent("Opened")]
    [TemplatePart(Name = "PART_ScrollViewer", Type = typeof (ScrollViewer))]
    [TemplateVisualState(Name = "Hosted", GroupName = "PopupHostStates")]
    [TemplateVisualState(Name = "Standalone", GroupName = "PopupHostStates")]
    public class RadContextMenu : MenuBase, IPopupAware
    {
        #region public properties

        /// <summary>Identifies the AttachOnHandledEvents dependency property.</summary>
        public static readonly DependencyProperty AttachOnHandledEventsProperty =
            DependencyProperty.Register( "AttachOnHandledEvents", typeof (bool), typeof (RadContextMenu),
                                         new PropertyMetadata(false, OnAttachOnHandledEventsChanged));

        /// <summary>Identifies the IsOpen dependency property</summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            "IsOpen", typeof (bool), typeof (RadContextMenu), new PropertyMetadata(false, OnIsOpenChanged) );

        /// <summary>Identifies the StaysOpen dependency property.</summary>
        public static readonly DependencyProperty StaysOpenProperty =
            DependencyProperty.Register( "StaysOpen", typeof (bool), typeof (RadContextMenu), null );

        /// <summary>Identifies the PlacementRectangle dependency property.</summary>
        public static readonly DependencyProperty PlacementRectangleProperty =
            DependencyProperty.Register( "PlacementRectangle", typeof (Rect), typeof (RadContextMenu),
                                         new PropertyMetadata( Rect.Empty ) );

        /// <summary>Identifies the PlacementTarget dependency property.</summary>
        public static readonly DependencyProperty PlacementTargetProperty =
            DependencyProperty.Register( "PlacementTarget", typeof (UIElement), typeof (RadContextMenu), null );

        /// <summary>Identifies the Placement dependency property</summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.Register( "Placement", typeof (PlacementMode), typeof (RadContextMenu),
                                         new PropertyMetadata( PlacementMode.MousePoint ) );

        /// <summary>Identifies the HorizontalOffset dependency property.</summary>
        public static readonly DependencyProperty HorizontalOffsetProperty =
            DependencyProperty.Register( "HorizontalOffset", typeof (double), typeof (RadContextMenu), null );

        /// <summary>Identifies the VerticalOffset dependency property</summary>
        public static readonly DependencyProperty VerticalOffsetProperty =
            DependencyProperty.Register( "VerticalOffset", typeof (double), typeof (RadContextMenu), null );

        /// <summary>Identifies the ModifierKey dependency property.</summary>
        public static readonly DependencyProperty ModifierKeyProperty =
            DependencyProperty.Register( "ModifierKey", typeof (ModifierKeys), typeof (RadContextMenu),
                                         new PropertyMetadata( ModifierKeys.None ) );

        /// <summary>Identifies the EventName dependency property.</summary>
        public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register( "EventName",
                                                                                                   typeof (string),
                                                                                                   typeof (RadContextMenu),
                                                                                                   new PropertyMetadata(
                                                                                                       "ContextMenuOpening",
                                                                                                       OnEventNameChanged ) );

        /// <summary>Identifies the InheritDataContext dependency property.</summary>
        public static readonly DependencyProperty InheritDataContextProperty = DependencyProperty.Register(
            "InheritDataContext", typeof (bool), typeof (RadContextMenu), new PropertyMetadata( true ) );

        /// <summary>Gets the mouse position.</summary>
        public Point MousePosition { get; private set; }

        /// <summary>
        /// Gets or sets whether the context menu should be attached on handled events.
        /// </summary>
        public bool AttachOnHandledEvents
        {
            // Read whenever handlers are attached, as the handledEventsToo flag of AddHandler;
            // changing it re-attaches the handlers on every live tracked element through
            // OnAttachOnHandledEventsChanged, so the new value takes effect at once.
            get { return (bool)GetValue( AttachOnHandledEventsProperty ); }
            set { SetValue( AttachOnHandledEventsProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the name of the attached element event that triggers the context menu to open.
        /// </summary>
        /// <value>ContextMenuOpening is default value.</value>
        public string EventName
        {
            // Changing the name detaches handlers from every tracked element and attaches them
            // again with the new name; a null or empty name leaves only the tap-and-hold handler
            // attached, and a name matching neither a routed nor a CLR event makes attaching
            // throw.
            get { return (string)GetValue( EventNameProperty ); }
            set { SetValue( EventNameProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the distance between the origin defined by the Placement property, and the closest edge of the RadContextMenu control.
        /// </summary>
        [Category( "Layout" )]
        public double HorizontalOffset
        {
            get { return (double)GetValue( HorizontalOffsetProperty ); }
            set { SetValue( HorizontalOffsetProperty, value ); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the RadContextMenu is displayed.
        /// </summary>
        [Category( "Appearance" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public bool IsOpen
        {
            // All opening and closing runs through this property's change callback,
            // OnIsOpenChanged. The root Popup's IsOpen is bound two-way to it, so a popup that
            // closes on its own also drives this value to false.
            get { return (bool)GetValue( IsOpenProperty ); }
            set { SetValue( IsOpenProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the modifier key.
        /// </summary>
        public ModifierKeys ModifierKey
        {
            // Opening requires every flag in this value to be down. With the default None the
            // check always passes, because masking any modifier state with zero gives zero, which
            // equals None.
            get { return (ModifierKeys)GetValue( ModifierKeyProperty ); }
            set { SetValue( ModifierKeyProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the position of the RadContextMenu when it is displayed.
        /// </summary>
        [Category( "Layout" )]
        public PlacementMode Placement
        {
            // Mouse and MousePoint placement fall back to Bottom when MousePosition has no X value
            // (NaN), for example after opening through code or from the keyboard; see OpenPopup.
            get { return (PlacementMode)GetValue( PlacementProperty ); }
            set { SetValue( PlacementProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the area relative to which the RadContextMenu should be placed.
        /// </summary>
        [Category( "Layout" )]
        public Rect PlacementRectangle
        {
            get { return (Rect)GetValue( PlacementRectangleProperty ); }
            set { SetValue( PlacementRectangleProperty, value ); }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether the RadContextMenu closes if a user clicks outside the RadContextMenu.
        /// </summary>
        [Category( "Behavior" )]
        public bool StaysOpen
        {
            // Bound one-way to the root Popup's StaysOpen. While it is true and the menu is open,
            // CloseAll returns without closing anything, and only ForceCloseAll, the Apps key or
            // setting IsOpen closes it.
            get { return (bool)GetValue( StaysOpenProperty ); }
            set { SetValue( StaysOpenProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the distance between the origin defined by the Placement property, and the closest edge of the RadContextMenu control.
        /// </summary>
        [Category( "Layout" )]
        public double VerticalOffset
        {
            get { return (double)GetValue( VerticalOffsetProperty ); }
            set { SetValue( VerticalOffsetProperty, value ); }
        }

        /// <summary>
        /// Gets or sets whether the DataContext from the attached element should be inherited by the context menu.
        /// </summary>
        public bool InheritDataContext
        {
            // When true and no popup host owns the menu, each opening binds DataContext to the
            // placement target's DataContext; detaching from an element clears the menu's local
            // DataContext value.
            get { return (bool)GetValue( InheritDataContextProperty ); }
            set { SetValue( InheritDataContextProperty, value ); }
        }

        /// <summary>
        /// Gets or sets the UIElement over which this RadContextMenu is displayed.
        /// </summary>
        /// <seealso cref="RadContextMenu"/>
        [Category( "Layout" )]
        public UIElement PlacementTarget
        {
            // Needed when the menu is attached to more than one element and opened without a
            // triggering element; SetPlacementTarget throws in that case if this is null.
            get { return (UIElement)GetValue( PlacementTargetProperty ); }
            set { SetValue( PlacementTargetProperty, value ); }
        }

        /// <summary>
        /// Gets the element on which the RadContextMenu was opened.
        /// </summary>
        public UIElement UIElement
        {
            // Set by OpenContextMenu to the element whose event fired, or by SetPlacementTarget
            // when there is a single candidate. Cleared again when the root popup closes while
            // IsOpen is false.
            get { return (UIElement)GetValue( UIElementProperty ); }
            private set { SetValue( UIElementPropertyKey, value ); }
        }

        #endregion

        #region Events

        /// <summary>Defines the Opening routed event.</summary>
        public event RadRoutedEventHandler Opening
        {
            // Raised directly on the menu, after the placement target and DataContext are set but
            // before the popup is shown; a handler that marks the args handled makes the change
            // callback run its closing steps instead of opening.
            add { AddHandler( OpeningEvent, value ); }
            remove { RemoveHandler( OpeningEvent, value ); }
        }
        /// <summary>
        /// Occours when ContextMenu is closed.
        /// </summary>
        public event RoutedEventHandler Closed
        {
            // Raised only when the menu was actually visible before closing, judged by the root
            // popup's state or, without one, by the menu being loaded.
            add { AddHandler( ClosedEvent, value ); }
            remove { RemoveHandler( ClosedEvent, value ); }
        }

        /// <summary>
        /// Occours when ContextMenu is opened.
        /// </summary>
        public event RoutedEventHandler Opened
        {
            // Raised from OnOpened, either when the root popup opens or when the menu is loaded in
            // a visual tree outside a Popup.
            add { AddHandler( OpenedEvent, value ); }
            remove { RemoveHandler( OpenedEvent, value ); }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Defines the Closed routed event.
        /// </summary>
        public static readonly RoutedEvent ClosedEvent = EventManager.RegisterRoutedEvent( "Closed", RoutingStrategy.Bubble,
                                                                                           typeof( RoutedEventHandler ), typeof( RadContextMenu ) );

        /// <summary>
        /// Defines the Opened routed event
        /// </summary>
        public static readonly RoutedEvent OpenedEvent = EventManager.RegisterRoutedEvent( "Opened", RoutingStrategy.Bubble,
                                                                                           typeof( RoutedEventHandler ), typeof( RadContextMenu ) );

        /// <summary>
        /// Defines the Opening routed event
        /// </summary>
        public static readonly RoutedEvent OpeningEvent = EventManager.RegisterRoutedEvent("Opening",
            RoutingStrategy.Direct,typeof (RadRoutedEventHandler), typeof (RadContextMenu));

        /// <summary>
        /// Identifies the ContextMenu attached property.
        /// </summary>
        public static readonly DependencyProperty ContextMenuProperty = DependencyProperty.RegisterAttached( "ContextMenu", typeof (RadContextMenu),
                                                                  typeof (RadContextMenu),
                                                                  new PropertyMetadata( OnContextMenuChanged ) );

        /// <summary>
        /// For internal use only 
        /// </summary>
        internal static readonly DependencyProperty InsideContextMenuProperty = DependencyProperty.RegisterAttached( "InsideContextMenu", typeof (bool),
                                                                        typeof (RadContextMenu), null );

        /// <summary>
        /// Only this class can write the UIElement property, through its private setter and this
        /// key.
        /// </summary>
        static readonly DependencyPropertyKey UIElementPropertyKey = TORBELOR.Windows.DependencyPropertyExtensions.RegisterReadOnly( "UIElement", typeof (UIElement),
                                                                                          typeof (RadContextMenu), null );
        /// <summary>
        /// The element the root Popup is actually placed against. CreateRootPopup binds
        /// Popup.PlacementTarget to it, OnEventFired raises events on it, and OpenPopup binds the
        /// popup's FlowDirection to it.
        /// </summary>
        static readonly DependencyProperty PlacementTargetInternalProperty =
            DependencyProperty.Register( "PlacementTargetInternal", typeof (UIElement), typeof (RadContextMenu), null );

        /// <summary>
        /// Reflected handle to OnEventTriggered. AttachHandler turns it into a delegate of a CLR
        /// event's handler type when EventName does not name a routed event;
        /// Delegate.CreateDelegate requires that handler type to accept a compatible (object,
        /// EventArgs) signature.
        /// </summary>
        static readonly MethodInfo methodInfo = typeof (RadContextMenu).GetMethod( "OnEventTriggered", BindingFlags.Static | BindingFlags.NonPublic );
        public static readonly DependencyProperty UIElementProperty = UIElementPropertyKey.DependencyProperty;

        /// <summary>
        /// Shared by all instances. Opening a different menu closes the one held here, and any
        /// close clears it; being weak, it does not keep a closed-out menu alive.
        /// </summary>
        static WeakReference lastOpenedContextMenu;

        /// <summary>
        /// Holds the value of the modifier key status when the context menu is about to open.
        /// </summary>
        private bool modifierKeyDownOnOpen;

        /// <summary>
        /// Created by HookupRootPopup only for a menu with no logical or visual parent and no popup
        /// host. While it stays null the menu counts as visible when loaded and turns off its own
        /// focus scope while open.
        /// </summary>
        private Popup rootPopup;
        /// <summary>
        /// Reflected CLR event used when EventName is not a routed event; set by the most recent
        /// AttachHandler and used by RemoveHandler for every element.
        /// </summary>
        private EventInfo trigger;
        /// <summary>
        /// Delegate added to the CLR event in trigger; RemoveHandler needs this exact instance to
        /// take it off again.
        /// </summary>
        private Delegate emittedHandler;
        /// <summary>
        /// Routed event resolved from EventName by the latest AttachHandler. When it is set,
        /// RemoveHandler detaches it and skips the CLR path.
        /// </summary>
        private RoutedEvent routedEvent;
        /// <summary>
        /// Element that held keyboard focus when the menu opened; any key reaching it closes the
        /// menu until RemoveKeyDownHandler clears this.
        /// </summary>
        private UIElement focusedElement;
        /// <summary>
        /// Original source of the opening event, which can be a descendant of the attached element;
        /// GetClickedElement and AddKeyDownHandler start from it.
        /// </summary>
        private UIElement elementCausedContextMenuOpen;
        /// <summary>
        /// Elements the menu is attached to, held weakly; entries whose element was collected read
        /// back as null and are pruned when handlers are re-attached.
        /// </summary>
        private WeakReferenceList<UIElement> elementsWithContextMenu;
        private ScrollViewer scrollViewer;
        /// <summary>
        /// Set by IPopupAware.Open and cleared on close. While set, no own popup is created,
        /// DataContext is not bound, and the Hosted visual state is used.
        /// </summary>
        private IPopupHost popupHost;

        #endregion

        #region Construnctor
        /// <summary>
        /// Class-level setup: access keys are scoped to the menu, Tab and arrow navigation cycle
        /// inside it, and command, click, Opened and Closed events reaching the menu are forwarded
        /// to the placement target through OnEventFired.
        /// </summary>
        static RadContextMenu()
        {
            Type ownerType = typeof( RadContextMenu );
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata( ownerType, new FrameworkPropertyMetadata( typeof( RadContextMenu ) ) );
            // Every access key pressed inside the menu is scoped to it, so mnemonics match only
            // this menu's items.
            EventManager.RegisterClassHandler( ownerType, AccessKeyManager.AccessKeyPressedEvent, new AccessKeyPressedEventHandler( OnAccessKeyPressed ) );
            Control.IsTabStopProperty.OverrideMetadata( ownerType, new FrameworkPropertyMetadata( BooleanBoxes.FalseBox ) );
            KeyboardNavigation.TabNavigationProperty.OverrideMetadata( ownerType, new FrameworkPropertyMetadata( KeyboardNavigationMode.Cycle ) );
            // Ctrl+Tab stays inside the menu instead of moving focus out of it.
            KeyboardNavigation.ControlTabNavigationProperty.OverrideMetadata( ownerType, new FrameworkPropertyMetadata( KeyboardNavigationMode.Contained )); 

            KeyboardNavigation.DirectionalNavigationProperty.OverrideMetadata( ownerType, new FrameworkPropertyMetadata( KeyboardNavigationMode.Cycle ) );
            // The menu itself draws no focus rectangle when it takes focus in OnOpened.
            FrameworkElement.FocusVisualStyleProperty.OverrideMetadata( ownerType, new FrameworkPropertyMetadata( null ) );

            // The command routing events are forwarded with their original args, so handlers on
            // the target and its ancestors see and can set the same Handled state.
            EventManager.RegisterClassHandler( ownerType, CommandManager.PreviewExecutedEvent, new RoutedEventHandler( OnEventFired ) );
            EventManager.RegisterClassHandler( ownerType, CommandManager.ExecutedEvent, new RoutedEventHandler( OnEventFired ) );
            EventManager.RegisterClassHandler( ownerType, CommandManager.PreviewCanExecuteEvent, new RoutedEventHandler( OnEventFired ) );
            EventManager.RegisterClassHandler( ownerType, CommandManager.CanExecuteEvent, new RoutedEventHandler( OnEventFired ) );

            // Item clicks inside the menu also route through the placement target, so click
            // handlers placed on the target or its ancestors receive them.
            EventManager.RegisterClassHandler( ownerType, RadMenuItem.ClickEvent, new RoutedEventHandler( OnEventFired ) );
            EventManager.RegisterClassHandler( ownerType, ClosedEvent, new RoutedEventHandler( OnEventFired ) );
            EventManager.RegisterClassHandler( ownerType, OpenedEvent, new RoutedEventHandler( OnEventFired ) );
        }

        /// <summary>
        /// Initializes a new instance of the RadContextMenu class.
        /// </summary>
        public RadContextMenu()
        {
            TORBELORLicense.Verify( this );
            ClickToOpen = true;
            // NaN stands for "no known mouse position"; OpenPopup then replaces mouse-based
            // placement with Bottom.
            MousePosition = new Point( double.NaN, double.NaN );
            // Loaded is where the Unloaded handler is hooked and, for a menu not hosted in a
            // Popup, where the Opened steps run.
            Loaded += OnLoaded;
        }
        #endregion

        #region Get/Set

        /// <summary>
        /// Gets the context menu attached to an element by using the ContextMenu attached property.
        /// </summary>
        public static RadContextMenu GetContextMenu( FrameworkElement element )
        {
            // Returns null when the element has no menu or the value is not a RadContextMenu.
            return element.GetValue(ContextMenuProperty) as RadContextMenu;
        }

        /// <summary>
        /// Sets the context menu to an element by using the ContextMenu attached property.
        /// </summary>
        public static void SetContextMenu( FrameworkElement element, RadContextMenu value )
        {
            // Setting the value runs OnContextMenuChanged, which detaches any previous menu from
            // the element and attaches the new one.
            element.SetValue(ContextMenuProperty, value);
        }
        #endregion

        #region override

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Null when the template has no part of that name or it is not a ScrollViewer; the
            // ScrollViewer override then also returns null.
            scrollViewer = GetTemplateChild( "PART_ScrollViewer" ) as ScrollViewer;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Gets the clicked element.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetClickedElement<T>() where T : FrameworkElement
        {
            // Returns null while closed. Otherwise it searches upward with ParentOfType<T> from
            // the source of the opening event, or from the placement target when there was no
            // source, and returns null when neither exists.
            if (IsOpen)
            {
                DependencyObject dependencyObject = elementCausedContextMenuOpen ?? PlacementTargetInternal;

                if (dependencyObject != null)
                {
                    return dependencyObject.ParentOfType<T>();
                }
            }
            return null;
        }
        #endregion

        #region interface implementation
        /// <summary>
        /// Used by a host that displays the menu itself. The host is stored before IsOpen changes
        /// because HookupRootPopup and SetupDataContext check it during the change, so no own Popup
        /// is built and DataContext is not bound.
        /// </summary>
        void IPopupAware.Open( IPopupHost popupHostOwner )
        {
            popupHost = popupHostOwner;
            IsOpen = true;
            ChangeVisualState( false );
        }

        /// <summary>
        /// IsOpen is cleared while popupHost is still set, so the closing path calls
        /// popupHost.Close(); the host is then dropped and the Standalone visual state applied.
        /// </summary>
        void IPopupAware.Close()
        {
            IsOpen = false;
            popupHost = null;
            ChangeVisualState( false );
        }
        #endregion

        #region internal methods

        /// <summary>
        /// Marks item containers as living inside a context menu; set in
        /// PrepareContainerForItemOverride and cleared when the container is released.
        /// </summary>
        internal static bool GetInsideContextMenu( DependencyObject obj )
        {
            return (bool)obj.GetValue(InsideContextMenuProperty);
        }

        internal static void SetInsideContextMenu( DependencyObject obj, bool value )
        {
            obj.SetValue(InsideContextMenuProperty, value);
        }

        /// <summary>
        /// Handles Up, Down, Tab and Shift+Tab only while open. Direction is -1 for Up or
        /// Shift+Tab, else +1, and navigation starts at the current selection's index plus
        /// direction, or at 0 with nothing selected. Example: with item 2 selected, Down starts at
        /// 3 and Up at 1. Returns MenuNavigate's result so the caller can mark the key handled.
        /// </summary>
        internal bool ProcessKey( Key key )
        {
            if ( (IsOpen) && ((key == Key.Up) || (key == Key.Down) || (key == Key.Tab)) )
            {
                int direction = (key == Key.Up) || ((key == Key.Tab) && ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)) ? -1 : 1;
                return MenuNavigate( (this.CurrentSelection == null ? 0 : Items.IndexOf( MenuBase.GetItemOrContainerFromContainer( this.CurrentSelection ) ) + direction), direction, false );
            }
            return false;
        }

        /// <summary>
        /// An open menu with StaysOpen ignores the call. Otherwise submenus close first, then the
        /// base cleanup runs, and setting IsOpen to false runs the closing branch of
        /// OnIsOpenChanged when the menu was open.
        /// </summary>
        internal override void CloseAll()
        {
            if ((StaysOpen) && (IsOpen))
                return;

            CloseSubmenus();
            
            base.CloseAll();
            IsOpen = false;
        }

        /// <summary>
        /// Hosted while an IPopupHost owns the menu, Standalone otherwise; the callers here always
        /// pass false, so the switch is immediate.
        /// </summary>
        internal virtual void ChangeVisualState( bool useTransitions )
        {
            if (popupHost == null)
                VisualStateManager.GoToState( this, "Standalone", useTransitions );
            else
                VisualStateManager.GoToState( this, "Hosted", useTransitions );
        }

        /// <summary>
        /// Unlike CloseAll this does not respect StaysOpen; submenus close and capture and focus
        /// are handed back before IsOpen is cleared.
        /// </summary>
        internal override void ForceCloseAll()
        {
            CloseSubmenus();
            ReleaseCaptureAndRestoreFocus();
            IsOpen = false;
        }

        #endregion

        #region overrides

        /// <summary>
        /// Raises the System.Windows.FrameworkElement.Initialized event. This method is invoked whenever System.Windows.FrameworkElement.IsInitialized is set to true internally.
        /// </summary>
        /// <param name="e">The System.Windows.RoutedEventArgs that contains the event data.</param>
        protected override void OnInitialized( EventArgs e )
        {
            base.OnInitialized( e );
            this.SetDefaultStyleKey<RadContextMenu>();
        }

        /// <summary>
        /// Invoked whenever an unhandled System.Windows.UIElement.KeyUp event reaches
        /// this element in its route.
        /// </summary>
        /// <param name="e">The System.Windows.Input.KeyEventArgs that contains the event data</param>
        protected override void OnKeyUp( KeyEventArgs e )
        {
            base.OnKeyUp( e );

            // Refreshed on every key release, so ModifierKeyPressedOnOpen follows the modifier
            // keys still held after the menu opened.
            modifierKeyDownOnOpen = ModifierKeyPressed;

            // The Apps (menu) key closes an open menu through ForceCloseAll, so it also closes a
            // menu that has StaysOpen set.
            if (!e.Handled && IsOpen && (e.Key == Key.Apps))
            {
                ForceCloseAll();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Invoked whenever an unhandled System.Windows.UIElement.KeyDown event reaches
        /// this element in its route.
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );
            if (e.Handled)
                return;

            // Arrow and Tab navigation are marked handled only when ProcessKey reports that
            // MenuNavigate moved.
            e.Handled = ProcessKey( e.Key );
        }

        protected virtual void OnOpened( RadRoutedEventArgs e )
        {
            // Takes focus so keyboard navigation and access keys go to the menu; skipped in the
            // designer.
            if (!RadControl.IsInDesignMode)
                this.Focus();

            // Raises the Opened event; the class handler registered in the static constructor then
            // raises the same args on the placement target.
            RaiseEvent( e );
        }

        protected virtual void OnClosed( RadRoutedEventArgs e )
        {
            RaiseEvent( e );
        }

        protected override void PrepareContainerForItemOverride( DependencyObject element, object item )
        {
            base.PrepareContainerForItemOverride( element, item );
            // Item containers are flagged so code that checks InsideContextMenu can tell they
            // belong to a context menu.
            SetInsideContextMenu( element, true );
        }

        protected override void ClearContainerForItemOverride( DependencyObject element, object item )
        {
            base.ClearContainerForItemOverride( element, item );
            // The flag is removed so a recycled container does not keep it.
            element.ClearValue( InsideContextMenuProperty );
        }
        #endregion

        #region Automation

        /// <summary>
        /// When overridden in a derived class, returns class-specific <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass to support UI Automation for the specific classes.
        /// </summary>
        /// <returns>
        /// A derived <see cref="T:System.Windows.Automation.Peers.AutomationPeer"/> subclass for UI Automation.
        /// </returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadContextMenuAutomationPeer( this );
        }

        #endregion

        #region Internal properties
        internal override ScrollViewer ScrollViewer
        {
            get { return scrollViewer; }
        }

        internal override bool ModifierKeyPressedOnOpen
        {
            // Set on open from the current modifier state, updated on every key release, and reset
            // to false on close.
            get { return modifierKeyDownOnOpen; }
        }
        #endregion

        #region Protected properties
        protected override bool HandlesScrolling
        {
            // The menu handles scrolling itself through its template ScrollViewer.
            get { return true; }
        }
        #endregion

        #region Private properties
        private bool ModifierKeyPressed
        {
            // True when every flag of ModifierKey is down; extra keys do not matter. Example: with
            // ModifierKey Control, holding Ctrl+Shift gives (Control|Shift) & Control = Control,
            // so true; holding only Shift gives None, so false.
            get { return (Keyboard.Modifiers & ModifierKey) == ModifierKey; }
        }

        private UIElement PlacementTargetInternal
        {
            // Private target used for placement and event forwarding; SetPlacementTarget fills it
            // on each open and OnPopupClosed clears it.
            get { return (UIElement)GetValue( PlacementTargetInternalProperty ); }
            set { SetValue( PlacementTargetInternalProperty, value ); }
        }
        #endregion

        #region Depedency properties callbacks
        
        
        /// <summary>
        /// Detaches handlers from each live tracked element, prunes collected entries, then
        /// attaches again so the new EventName is resolved. Dead indexes go onto a stack so they
        /// are removed highest first and the lower ones stay valid: dead entries at 1 and 3 are
        /// removed as 3, then 1.
        /// </summary>
        static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadContextMenu contextMenu = d as RadContextMenu;

            // Nothing is attached yet, so the new name is picked up at the first attachment.
            if (contextMenu.elementsWithContextMenu == null)
                return;

            Stack<int> removedElementCount = new Stack<int>( 5 );

            for ( int i = 0; i < contextMenu.elementsWithContextMenu.Count; i++ )
            {
                var element = contextMenu.elementsWithContextMenu[i];

                if ( element == null )
                {
                    removedElementCount.Push( i );
                }
                else
                {
                    // Detaching goes through the routedEvent or trigger fields stored by the most
                    // recent attachment.
                    contextMenu.RemoveHandler( element, e.OldValue as string );
                }
            }

            while ( removedElementCount.Count > 0 )
            {
                contextMenu.elementsWithContextMenu.RemoveAt( removedElementCount.Pop() );
            }

            for ( int i = 0; i < contextMenu.elementsWithContextMenu.Count; i++ )
            {
                // Each remaining element gets the tap-and-hold handler and the handler for the
                // newly named event.
                contextMenu.AttachHandler( contextMenu.elementsWithContextMenu[i] );
            }
        }

        /// <summary>
        /// Both directions of IsOpen are handled here. Opening resolves target and DataContext,
        /// raises Opening, closes the previous menu, builds or configures the popup and hooks close
        /// triggers. Closing unhooks them, clears selection, closes submenus, and raises Closed if
        /// the menu was visible.
        /// </summary>
        static void OnIsOpenChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            bool isOpen = (bool)e.NewValue;

            RadContextMenu root = (RadContextMenu)d;

            if (isOpen)
            {
                // Target and DataContext are ready before Opening is raised so its handlers can
                // read them.
                root.SetPlacementTarget();
                root.SetupDataContext();

                RadRoutedEventArgs args = new RadRoutedEventArgs( OpeningEvent );
                root.RaiseEvent( args );
                // A handled Opening sends the change down the closing branch below instead of
                // showing the menu.
                isOpen = !args.Handled;
            }


            if (isOpen)
            {
                root.modifierKeyDownOnOpen = root.ModifierKeyPressed;

                // Item mouse handling is off from here until OnOpened turns it back on at
                // Background dispatcher priority, after the opening work has been processed.
                RadMenuItem.SetBoolField( root, RadMenuItem.BoolField.IgnoreMouseEvents, true );
                RadMenuItem.SetBoolField( root, RadMenuItem.BoolField.MouseEnterOnMouseMove, false );

                // Only one context menu stays open: a different, still-alive menu that opened
                // earlier is closed, through its own dispatcher when it belongs to another thread.
                if ((lastOpenedContextMenu != null) && (lastOpenedContextMenu.IsAlive))
                {
                    RadContextMenu oldContextMenu = (RadContextMenu)lastOpenedContextMenu.Target;
                    if (oldContextMenu != root)
                    {
                        if (oldContextMenu.CheckAccess())
                        {
                            oldContextMenu.IsOpen = false;
                        }
                        else
                        {
                            oldContextMenu.Dispatcher.BeginInvoke(new Action(() =>
                            {
                                if (null == oldContextMenu)
                                    return;

                                oldContextMenu.IsOpen = false;

                            }));
                        }
                    }
                }
                // Remembers this menu so the next different menu to open can close it.
                lastOpenedContextMenu = new WeakReference(root);

                // Creates and configures the root popup when needed; because the popup's IsOpen is
                // bound two-way, it opens from this same change.
                root.OpenPopup();
                // Hooks the focused element so any key pressed there closes the menu.
                root.AddKeyDownHandler();

                // trigger element UnLoaded event must be used to close root context menu
                // if unregistered => reference leaked
                var objectInPopup = root.PlacementTargetInternal as FrameworkElement;
                // The Unloaded handler on the target closes the menu when the target leaves the
                // tree; it is removed in the closing branch so the target does not keep the menu
                // referenced.
                if (objectInPopup != null)
                {
                    objectInPopup.Unloaded += root.OnElementWithContextMenuUnloaded;
                }

                if (root.rootPopup != null)
                {
                    // Font size and family on the popup are re-evaluated on every open.
                    root.rootPopup.InvalidateProperty( Control.FontSizeProperty );
                    root.rootPopup.InvalidateProperty( Control.FontFamilyProperty );
                }
                else
                {
                    // Without its own popup the menu is turned into a non-focus-scope while open;
                    // the closing branch clears this value again.
                    root.SetValue( FocusManager.IsFocusScopeProperty, false );
                }


                // A host owner is told to show itself after the menu is ready.
                if (root.popupHost != null)
                    root.popupHost.Open();

            }
            else
            {
                // Read before anything is torn down; it decides whether Closed is raised. Without
                // an own popup, being loaded counts as visible.
                bool isOpened = root.rootPopup == null ? root.IsLoaded : root.rootPopup.IsOpen;

                root.modifierKeyDownOnOpen = false;

                if (root.rootPopup == null)
                    root.ClearValue( FocusManager.IsFocusScopeProperty );

                var objectInPopup = root.PlacementTargetInternal as FrameworkElement;
                if (objectInPopup != null)
                {
                    objectInPopup.Unloaded -= root.OnElementWithContextMenuUnloaded;
                }
                // OnLoaded subscribes this handler again the next time the menu loads.
                root.Unloaded -= root.OnUnloaded;

                // clear selection
                root.CurrentSelection = null;

                // Stops closing the menu on key presses of the element that had focus.
                root.RemoveKeyDownHandler();
                root.CloseAll();
                // Any close clears the shared reference, even when another menu was recorded
                // there.
                lastOpenedContextMenu = null;

                if (isOpened)
                {
                    // Closed is raised only for a menu that was actually visible, so a cancelled
                    // Opening does not produce a Closed event.
                    root.OnClosed( new RadRoutedEventArgs( ClosedEvent, root ) );
                }

                // A host owner is told to hide, then dropped so the next open can be standalone.
                if (root.popupHost != null)
                    root.popupHost.Close();

                root.popupHost = null;
                root.TraceOpenClose( false );
            }
        }
        #endregion

        #region Static voids

        /// <summary>
        /// Uses the standard ContextMenuService switches: menus must be enabled for the element,
        /// and the element itself must be enabled unless ShowOnDisabled is set.
        /// </summary>
        static bool ContextMenuIsEnabled( DependencyObject targetElement )
        {
            return ContextMenuService.GetIsEnabled( targetElement ) && (IsElementEnabled( targetElement ) || ContextMenuService.GetShowOnDisabled( targetElement ));
        }

        /// <summary>
        /// Checks the object as UIElement, then ContentElement, then UIElement3D; any other object,
        /// including null, counts as enabled.
        /// </summary>
        static bool IsElementEnabled(DependencyObject o)
        {
            bool isEnabled = true;
            UIElement element = o as UIElement;
            ContentElement contentElement = ((element == null) ? (o as ContentElement) : null);
            UIElement3D element3D = (((element == null) && (contentElement == null)) ? (o as UIElement3D) : null);
            if (element != null)
            {
                return element.IsEnabled;
            }
            if (contentElement != null)
            {
                return contentElement.IsEnabled;
            }
            if (element3D != null)
            {
                isEnabled = element3D.IsEnabled;
            }
            return isEnabled;
        }

        /// <summary>
        /// Makes the menu the popup's child and binds the popup's placement target, offsets,
        /// placement rectangle, placement mode and StaysOpen one-way to the menu, and IsOpen
        /// two-way. The menu's properties then drive the popup, and a popup closed from outside,
        /// such as by a click elsewhere while StaysOpen is false, writes false back to IsOpen.
        /// </summary>
        static void CreateRootPopup( Popup popup, FrameworkElement child )
        {
            if (popup == null)
                throw new ArgumentNullException( "popup" );

            if (child == null)
                throw new ArgumentNullException( "child" );

            object parentObject = null;

            // The menu must have no logical parent, since a Popup child cannot belong to another
            // tree.
            if (child != null && child.Parent != null)
                throw new InvalidOperationException( SR.GetString( "CreateRootPopup_ChildHasLogicalParent", new object[] { child, parentObject } ) );

            DependencyObject visualParent = VisualTreeHelper.GetParent( child );

            // It must also have no visual parent, for the same reason.
            if (visualParent != null)
                throw new InvalidOperationException( SR.GetString( "CreateRootPopup_ChildHasVisualParent", new object[] { child, visualParent } ) );

            popup.Child = child;

            // Mark Popup as AllowsTransparency so to have shadow applied
            popup.AllowsTransparency = true;

            // Placement goes against the internal target, so an attached element stands in when
            // PlacementTarget is not set.
            Binding popupPlacementTargetBinding = new Binding
            {
                Path = new PropertyPath( PlacementTargetInternalProperty ),
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding( Popup.PlacementTargetProperty, popupPlacementTargetBinding );

            Binding popupVerticalOffsetBinding = new Binding( "VerticalOffset" )
            {
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding( Popup.VerticalOffsetProperty, popupVerticalOffsetBinding );

            Binding popupHorizontalOffsetBinding = new Binding( "HorizontalOffset" )
            {
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding( Popup.HorizontalOffsetProperty, popupHorizontalOffsetBinding );

            Binding popupPlacementRectangleBinding = new Binding( "PlacementRectangle" )
            {
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding( Popup.PlacementRectangleProperty, popupPlacementRectangleBinding );

            Binding popupPlacementBinding = new Binding( "Placement" )
            {
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding( Popup.PlacementProperty, popupPlacementBinding );

            Binding popupStaysOpenBinding = new Binding( "StaysOpen" )
            {
                Mode = BindingMode.OneWay,
                Source = child
            };
            popup.SetBinding( Popup.StaysOpenProperty, popupStaysOpenBinding );

            // Two-way so that the popup closing on its own writes false back and the menu's
            // closing branch runs.
            Binding popupIsOpenBinding = new Binding( "IsOpen" )
            {
                Mode = BindingMode.TwoWay,
                Source = child
            };
            popup.SetBinding( Popup.IsOpenProperty, popupIsOpenBinding );
        }

        /// <summary>
        /// Attached-property callback: the old menu drops its handlers and tracking for this
        /// element, and the new menu attaches and tracks it. Throws when the property is set on
        /// something that is not a FrameworkElement.
        /// </summary>
        static void OnContextMenuChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            FrameworkElement element = d as FrameworkElement;
            RadContextMenu oldContextMenu = e.OldValue as RadContextMenu;
            RadContextMenu newContextMenu = e.NewValue as RadContextMenu;

            if (element == null)
                throw new ArgumentNullException( "d" );

            if (oldContextMenu != null)
                oldContextMenu.ClearReferences( element );

            if (newContextMenu == null)
                return;

            newContextMenu.CreateReferences( element );
        }

        /// <summary>
        /// Re-registers the handlers of each live element so the handledEventsToo flag takes
        /// effect, and prunes collected entries the same way as OnEventNameChanged.
        /// </summary>
        static void OnAttachOnHandledEventsChanged( DependencyObject d, DependencyPropertyChangedEventArgs e )
        {
            RadContextMenu contextMenu = d as RadContextMenu;

            if (contextMenu.elementsWithContextMenu == null)
                return;

            Stack<int> removedElementCount = new Stack<int>( 5 );

            for ( int i = 0; i < contextMenu.elementsWithContextMenu.Count; i++ )
            {
                var element = contextMenu.elementsWithContextMenu[i];

                if ( element == null )
                {
                    removedElementCount.Push( i );
                }
                else
                {
                    contextMenu.RemoveHandler( element, contextMenu.EventName );
                    contextMenu.AttachHandler( element );
                }
            }

            while ( removedElementCount.Count > 0 )
            {
                contextMenu.elementsWithContextMenu.RemoveAt( removedElementCount.Pop() );
            }
        }


        /// <summary>
        /// Target of the reflected delegate for CLR events; the enabled check is made here because
        /// these events do not pass through RoutedEventFired.
        /// </summary>
        static void OnEventTriggered( object sender, EventArgs e )
        {
            if (!ContextMenuIsEnabled( sender as DependencyObject ))
                return;

            OpenContextMenu( sender, e );
        }

        /// <summary>
        /// Shared opening path for all triggers. The sender must carry the attached ContextMenu; a
        /// menu currently tied to another element is closed first. The args type decides the
        /// recorded mouse position and source element. Returns whether the menu is open afterwards.
        /// </summary>
        static bool OpenContextMenu( object sender, EventArgs e )
        {
            FrameworkElement uiElement = sender as FrameworkElement;

            if (uiElement != null)
            {
                RadContextMenu radContextMenu = GetContextMenu( uiElement );

                if ( radContextMenu != null )
                {
                    UIElement oldElement = radContextMenu.UIElement;

                    // Switching to a different element closes the menu first, so it reopens
                    // against the new element.
                    if ((oldElement != null) && (oldElement != uiElement))
                        radContextMenu.IsOpen = false;

                    radContextMenu.UIElement = uiElement;

                    // Usage tracking is recorded only for openings from keyboard, mouse,
                    // tap-and-hold or ContextMenu events.
                    bool shouldTrace = e is KeyEventArgs;

                    MouseEventArgs me = e as MouseEventArgs;
                    RadRoutedEventArgs radRouted = e as RadRoutedEventArgs;
                    RoutedEventArgs routedArgs = e as RoutedEventArgs;

                    if ( e is TapAndHoldEventArgs)
                    {
                        // Tap-and-hold records (0,0), not NaN, so mouse-based placement stays in
                        // effect.
                        radContextMenu.MousePosition = new Point();
                        shouldTrace = true;
                    }

                    if (me != null)
                    {
                        shouldTrace = true;
                        radContextMenu.elementCausedContextMenuOpen = GetUIElement( me.OriginalSource );
                        // The position is taken relative to the attached element, not the original
                        // source.
                        radContextMenu.MousePosition = me.GetPosition( uiElement );
                    }
                    else if ( e is ContextMenuEventArgs )
                    {
                        shouldTrace = true;
                        ContextMenuEventArgs contextMenuArgs = e as ContextMenuEventArgs;
                        UIElement src = GetUIElement( contextMenuArgs.OriginalSource );
                        radContextMenu.elementCausedContextMenuOpen = src;
                        // CursorLeft is -1 when the ContextMenu event came from the keyboard, such
                        // as Shift+F10 or the Apps key; the position is then NaN, so OpenPopup
                        // falls back to Bottom placement. Otherwise the current mouse position is
                        // read relative to the source element, or the attached element when there
                        // is no source.
                        radContextMenu.MousePosition = contextMenuArgs.CursorLeft == -1 ? new Point( double.NaN, double.NaN ) : Mouse.GetPosition( src ?? radContextMenu.UIElement );
                    }
                    else if ( radRouted != null )
                    {
                        radContextMenu.elementCausedContextMenuOpen = GetUIElement( radRouted.OriginalSource );
                    }
                    else if (routedArgs != null)
                    {
                        radContextMenu.elementCausedContextMenuOpen = GetUIElement( routedArgs.OriginalSource );
                    }

                    MouseButtonEventArgs mbe = e as MouseButtonEventArgs;
                    if (mbe != null)
                    {
                        // When the modifier condition holds, a mouse button event is marked
                        // handled so it goes no further along its route.
                        if ( radContextMenu.ModifierKeyPressed )
                        {
                            mbe.Handled = true;
                        }
                    }

                    // This is where the modifier condition decides whether IsOpen is actually set.
                    bool eventTriggered = radContextMenu.TriggerEventFired();

                    if ( eventTriggered && shouldTrace)
                    {
                        radContextMenu.TraceOpenClose( true );
                    }

                    return eventTriggered;
                }
            }
            return false;
        }

        /// <summary>
        /// Every access key pressed inside the menu is scoped to it and marked handled.
        /// </summary>
        static void OnAccessKeyPressed( object sender, AccessKeyPressedEventArgs e )
        {
            e.Scope = sender; e.Handled = true;
        }

        /// <summary>
        /// Raises the same args on the placement target; nothing happens while no target is set,
        /// which is before the first open and after the popup has closed.
        /// </summary>
        static void OnEventFired( object sender, RoutedEventArgs args )
        {
            RadContextMenu contextMenu = sender as RadContextMenu;
            if (contextMenu == null || contextMenu.PlacementTargetInternal == null)
                return;

            contextMenu.PlacementTargetInternal.RaiseEvent( args );
        }

        /// <summary>
        /// Maps an event source to a UIElement: UIElements as they are, ContentElements such as
        /// text runs by walking logical parents up to the first UIElement, and Visual3D objects by
        /// their direct visual parent when that is a UIElement. Anything else gives null.
        /// </summary>
        static UIElement GetUIElement( object element )
        {
            UIElement targetUIElement = element as UIElement;
            if ( targetUIElement == null)
            {
                ContentElement contentElement = element as ContentElement;
                if (contentElement != null)
                {
                    DependencyObject currentObject = LogicalTreeHelper.GetParent( contentElement );
                    while (!(currentObject is UIElement))
                    {
                        currentObject = LogicalTreeHelper.GetParent( currentObject );
                    }
                    targetUIElement = currentObject as UIElement;
                }
                else if (element is Visual3D)
                {
                    targetUIElement = VisualTreeHelper.GetParent( element as Visual3D ) as UIElement;
                }
            }
            return targetUIElement;
        }
        #endregion

        private void TraceOpenClose( bool isOpened )
        {
            TraceMonitor.TrackAtomicFeature( this, isOpened ? "Opened" : "Closed" );
        }

        /// <summary>
        /// Any key reaching the element that had focus closes the menu; it is registered with
        /// handledEventsToo so already handled keys count too.
        /// </summary>
        private void OnElementWithContextMenuKeyDown( object sender, KeyEventArgs e )
        {
            CloseContextMenu();
        }


        private void AddKeyDownHandler()
        {
            // Starts from the actual event source and falls back to the attached element; nothing
            // is hooked when both are null.
            var element = elementCausedContextMenuOpen ?? UIElement;

            if (element == null)
                return;

            // Only a UIElement found through FocusManagerHelper is hooked; otherwise no key
            // handler is added.
            focusedElement = FocusManagerHelper.GetFocusedElement( element ) as UIElement;

            if (focusedElement == null)
                return;

            focusedElement.AddHandler( UIElement.KeyDownEvent, new KeyEventHandler( OnElementWithContextMenuKeyDown ), true );
        }

        private void RemoveKeyDownHandler()
        {
            // A new delegate over the same instance method compares equal to the one added, so
            // RemoveHandler finds it.
            if (focusedElement != null)
                focusedElement.RemoveHandler( UIElement.KeyDownEvent, new KeyEventHandler( OnElementWithContextMenuKeyDown ) );

            focusedElement = null;
        }

        private void OpenPopup()
        {
            // The target is resolved again here, so popup placement uses the current element.
            SetPlacementTarget();

            if (rootPopup == null)
            {
                HookupRootPopup();
            }

            PlacementMode placement = Placement;
            // Example: Placement MousePoint with MousePosition (NaN, NaN) gives Bottom; with a
            // known position, or with any mode other than Mouse or MousePoint, Placement is used
            // as it is.
            PlacementMode rootPlacement = (!double.IsNaN( MousePosition.X ) || ((placement != PlacementMode.MousePoint) && (placement != PlacementMode.Mouse))) ? Placement : PlacementMode.Bottom;

            // The popup takes the target's FlowDirection, so the menu mirrors with right-to-left
            // content.
            if (PlacementTargetInternal != null && rootPopup != null)
                rootPopup.SetBinding( FlowDirectionProperty, new Binding( "FlowDirection" ) { Source = PlacementTargetInternal } );

            // A menu with a parent or a host has no own popup, so there is nothing more to place.
            if (rootPopup == null)
                return;

            rootPopup.Placement = (System.Windows.Controls.Primitives.PlacementMode)rootPlacement;
        }

        private void CloseSubmenus()
        {
            // Only realized containers are closed; items without a generated RadMenuItem container
            // are skipped.
            foreach ( var child in Items )
            {
                var radMenuItem = ItemContainerGenerator.ContainerFromItem( child ) as RadMenuItem;

                if (radMenuItem != null)
                    radMenuItem.CloseMenu();
            }
        }

        /// <summary>
        /// Sets IsOpen only when ModifierKeyPressed is true; the return value is IsOpen as read
        /// afterwards.
        /// </summary>
        private bool TriggerEventFired()
        {
            Point mousePosition = MousePosition;

            if ( ModifierKeyPressed )
            {
                MousePosition = mousePosition;
                IsOpen = true;
            }

            return IsOpen;
        }

        /// <summary>
        /// Handlers are attached before the element is tracked; the tracking list is created lazily
        /// on the first attachment.
        /// </summary>
        private void CreateReferences( UIElement element )
        {
            AttachHandler( element );

            if (elementsWithContextMenu == null)
                elementsWithContextMenu = new WeakReferenceList<UIElement>();

            elementsWithContextMenu.Add( element );
        }

        /// <summary>
        /// Detaches one element: its handlers come off, it is untracked, the inherited DataContext
        /// is cleared, and the menu closes if that element opened it. The shared event wiring is
        /// reset only once no tracked elements remain.
        /// </summary>
        private void ClearReferences( UIElement element )
        {
            RemoveKeyDownHandler();
            RemoveHandler( element, EventName );

            if (elementsWithContextMenu != null)
                elementsWithContextMenu.Remove( element );

            if (InheritDataContext)
                this.ClearValue( FrameworkElement.DataContextProperty );

            if (UIElement == element)
                IsOpen = false;

            // Other elements still use the shared routedEvent and trigger fields, so they are
            // kept.
            if (elementsWithContextMenu != null && elementsWithContextMenu.Count != 0)
                return;

            routedEvent = null;
            emittedHandler = null;
            trigger = null;
            elementCausedContextMenuOpen = null;
        }

        private void OnElementWithContextMenuUnloaded( object sender, RoutedEventArgs e )
        {
            // Closes the menu when the element it was opened on leaves the tree.
            CloseContextMenu();
        }

        /// <summary>
        /// Tap-and-hold is always hooked. EventName is looked up first as a routed event registered
        /// on the element's type or a base type, and only when none matches, as a public CLR event;
        /// ArgumentException is thrown when neither exists.
        /// </summary>
        private void AttachHandler( UIElement element )
        {
            if (element == null)
                return;

            // The tap-and-hold handler goes on before the name check, so touch opens the menu even
            // with an empty EventName.
            element.AddHandler( TouchManager.TapAndHoldEvent, new RoutedEventHandler( RoutedEventFired ), AttachOnHandledEvents );

            if (string.IsNullOrEmpty( EventName ))
                return;

            Type targetType = element.GetType();
            routedEvent = GetRoutedEvent( targetType );

            if (routedEvent != null)
            {
                element.AddHandler( routedEvent, new RoutedEventHandler( RoutedEventFired ), AttachOnHandledEvents );
            }
            else
            {
                trigger = targetType.GetEvent( EventName );
                
                if (trigger == null)
                {
                    throw new ArgumentException( EventName + " event cannot be found." );
                }

                // The CLR event's handler is built over the static OnEventTriggered, which does
                // its own enabled check.
                emittedHandler = Delegate.CreateDelegate( trigger.EventHandlerType, methodInfo );
                trigger.AddEventHandler( element, emittedHandler );
            }
        }

        /// <summary>
        /// Walks from the element's type up the base chain, stopping before DependencyObject; the
        /// first name match wins, so an event on a derived type is found before a base type's event
        /// with the same name.
        /// </summary>
        private RoutedEvent GetRoutedEvent( Type elementType )
        {
            while (elementType != typeof( DependencyObject ))
            {
                var routedEvents = EventManager.GetRoutedEventsForOwner( elementType );

                if (routedEvents != null)
                {
                    foreach(var routedEvent in routedEvents)
                    {
                        if (routedEvent.Name == EventName)
                            return routedEvent;
                    }
                }
                elementType = elementType.BaseType;
            }

            return null;
        }

        /// <summary>
        /// If the event comes from a nested element that has its own enabled standard ContextMenu,
        /// it is left alone so that menu opens instead. Otherwise an enabled sender opens this
        /// menu, and the event is marked handled only when it opened.
        /// </summary>
        private void RoutedEventFired( object sender, RoutedEventArgs e )
        {
            DependencyObject target = e.Source as DependencyObject;
            if (target != null && (ContextMenuService.GetContextMenu( target ) != null && ContextMenuIsEnabled(target)))
                return;

            if (ContextMenuIsEnabled( sender as DependencyObject ))
            {
                if ( OpenContextMenu( sender, e ))
                {
                    e.Handled = true;
                }
            }
        }

        private void RemoveHandler( UIElement element, string eventName )
        {
            if (element == null)
                return;

            // Tap-and-hold is removed first, matching AttachHandler, where it is always added.
            element.RemoveHandler( TouchManager.TapAndHoldEvent, (RoutedEventHandler) RoutedEventFired );

            if (routedEvent != null)
            {
                // A routed attachment means no CLR delegate was added by that attachment, so the
                // method ends here.
                element.RemoveHandler( routedEvent, (RoutedEventHandler) RoutedEventFired );
                return;
            }

            if ( trigger != null && emittedHandler != null)
            {
                trigger.RemoveEventHandler( element, emittedHandler );
            }
        }

        void OnPopupOpened( object source, EventArgs e )
        {
            // SubTree capture sends mouse input to the menu and its descendants while it is open.
            Mouse.Capture( this, CaptureMode.SubTree );
            OnOpened();
        }

        void OnOpened()
        {
            // Commands are re-queried so item CanExecute states are current when the menu appears.
            CommandManager.InvalidateRequerySuggested();
            OnOpened( new RadRoutedEventArgs( OpenedEvent, this ) );

            // Mouse handling on items, turned off when opening started, is turned back on only
            // after the Background queue runs.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                RadMenuItem.SetBoolField( this, RadMenuItem.BoolField.IgnoreMouseEvents, false );
                RadMenuItem.SetBoolField( this, RadMenuItem.BoolField.MouseEnterOnMouseMove, true );
            }), DispatcherPriority.Background);
        }

        /// <summary>
        /// Ignored while IsOpen is still true; otherwise the state from this opening is cleared and
        /// MousePosition reset to NaN for the next one.
        /// </summary>
        void OnPopupClosed( object source, EventArgs e )
        {
            if (IsOpen)
                return;
        
            UIElement = null;
            PlacementTargetInternal = null;
            elementCausedContextMenuOpen = null;
            MousePosition = new Point( double.NaN, double.NaN );
        }


        private void HookupRootPopup()
        {
            // Only a menu that is not placed anywhere else and has no host gets its own popup.
            if ((Parent != null) || (VisualTreeHelper.GetParent( this ) != null) || (popupHost != null))
                return;

            rootPopup = new Popup();

            rootPopup.Opened += OnPopupOpened;
            // Closing the popup resets the opening state only once IsOpen is false; see
            // OnPopupClosed.
            rootPopup.Closed += OnPopupClosed;

            CreateRootPopup( rootPopup, this );
        }

        private void CloseContextMenu()
        {
            // IsOpen is cleared first so CloseAll's StaysOpen check does not stop the close.
            IsOpen = false;
            CloseAll();
            // The selection is cleared so the next opening starts with nothing selected.
            CurrentSelection = null;
            RemoveKeyDownHandler();
        }

        private void OnUnloaded( object sender, RoutedEventArgs e )
        {
            CloseContextMenu();
        }

        private void OnLoaded( object sender, RoutedEventArgs e )
        {
            // Removing before adding keeps a single Unloaded subscription across repeated loads.
            Unloaded -= OnUnloaded;
            Unloaded += OnUnloaded;

            // A menu whose parent is the root Popup gets its Opened steps from OnPopupOpened
            // instead.
            if (Parent is Popup)
                return;

            OnOpened();
        }

        private void SetupDataContext()
        {
            // With a popup host or InheritDataContext false the DataContext is left as it is.
            if (!InheritDataContext || popupHost != null)
                return;

            // Bound, not copied, so later changes to the target's DataContext reach the menu.
            this.SetBinding( DataContextProperty, new Binding( "DataContext" ) { Source = PlacementTargetInternal } );
        }

        /// <summary>
        /// Chooses the element to place against. When there is no tracking list or it holds exactly
        /// one element, UIElement defaults to that element (or to PlacementTarget with no list),
        /// and PlacementTarget wins over it. With more elements, the triggering element wins, then
        /// PlacementTarget; with neither, the menu closes and throws. Example: a menu on two
        /// buttons opened with IsOpen = true in code and no PlacementTarget throws.
        /// </summary>
        private void SetPlacementTarget()
        {
            bool hasOneItem = elementsWithContextMenu == null || elementsWithContextMenu.Count == 1;

            if (hasOneItem && UIElement == null)
            {
                UIElement = elementsWithContextMenu == null ? PlacementTarget : elementsWithContextMenu[0];
            }

            if (hasOneItem)
            {
                PlacementTargetInternal = PlacementTarget ?? UIElement;
                return;
            }

            if (UIElement != null)
            {
                PlacementTargetInternal = UIElement;
                return;
            }

            if (PlacementTarget != null)
            {
                PlacementTargetInternal = PlacementTarget;
                return;
            }

            IsOpen = false;
            throw new InvalidOperationException( "When RadContextMenu is opened through code (e.g. IsOpen=True) and is attached on more then one element then PlacementTarget should be specified.");
        }
    }
}

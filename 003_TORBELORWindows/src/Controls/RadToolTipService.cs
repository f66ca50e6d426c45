/*
 * Shows one shared tooltip per root visual (a window, or the root of a popup's presentation
 * source) for any FrameworkElement that has the attached ToolTipContent or ToolTipContentTemplate
 * set. Setting either property registers the element once: its MouseEnter and MouseLeave are
 * forwarded to the service, and its root visual gets an entry holding a RadToolTip, a
 * DispatcherTimer and the last mouse position. On enter, an initial delay runs, then the tooltip
 * is filled from the owner's attached properties and opened, and a show-duration timer closes it.
 * After a tooltip closes, a short between-show window lets the next one open without the initial
 * delay. The static fields currentElement, currentRootVisual, skipInitialShowDelay and a stack of
 * entered nested elements carry this state between the mouse handlers and the timer ticks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;

namespace TORBELOR.Windows.Controls
{
    public static class RadToolTipService
    {
        #region RoutedEvents Declarations

        /// <summary>
        /// Raised with Direct routing on the owner element just before the shared tooltip opens, so
        /// only handlers on that element see it.
        /// </summary>
        public static readonly RoutedEvent ToolTipOpeningEvent;
        /// <summary>
        /// Raised on the owner only when its open tooltip is being closed; hiding a tooltip that is
        /// already closed raises nothing.
        /// </summary>
        public static readonly RoutedEvent ToolTipClosingEvent;
        #endregion

        #region DependencyProperty Declarations

        //BetweenShowDelayProperty
        public static readonly DependencyProperty BetweenShowDelayProperty;

        //HorizontalOffsetProperty
        public static readonly DependencyProperty HorizontalOffsetProperty;

        //InitialShowDelayProperty
        public static readonly DependencyProperty InitialShowDelayProperty;

        //IsEnabledProperty
        public static readonly DependencyProperty IsEnabledProperty;

        //IsOpenProperty
        public static readonly DependencyProperty IsOpenProperty;
        /// <summary>
        /// IsOpen is read-only to callers; only the private SetIsOpen writes it through this key.
        /// </summary>
        private static readonly DependencyPropertyKey IsOpenPropertyKey;

        //IsToolTipRegisteredProperty
        private static readonly DependencyProperty IsToolTipRegisteredProperty;

        //PlacementProperty
        public static readonly DependencyProperty PlacementProperty;

        //PlacementRectangleProperty
        public static readonly DependencyProperty PlacementRectangleProperty;

        //PlacementTargetProperty
        public static readonly DependencyProperty PlacementTargetProperty;

        //ShowDurationProperty
        public static readonly DependencyProperty ShowDurationProperty;

        //VerticalOffsetProperty
        public static readonly DependencyProperty VerticalOffsetProperty;

        //ToolTipContentProperty
        public static readonly DependencyProperty ToolTipContentProperty;

        //ToolTipContentTemplateProperty
        public static readonly DependencyProperty ToolTipContentTemplateProperty;
        #endregion

        #region Private fields

        /// <summary>
        /// Owner of the pending timer phase or the open tooltip; the timer tick handlers take no
        /// arguments and read this field, so each Start*Timer method sets it before starting the
        /// timer.
        /// </summary>
        private static FrameworkElement currentElement;
        /// <summary>
        /// Root visual of the element last entered; the tick handlers pass it to ShowTooltip, which
        /// indexes rootVisualDict with it.
        /// </summary>
        private static FrameworkElement currentRootVisual;
        /// <summary>
        /// Set while a between-show window is running, and cleared only when that window's tick
        /// fires; while set, BeginShowToolTip opens the tooltip with no initial delay.
        /// </summary>
        private static bool skipInitialShowDelay;

        /// <summary>
        /// One entry per root visual. An entry's presence means the MouseMove and Unloaded handlers
        /// are attached to that root.
        /// </summary>
        private static Dictionary<FrameworkElement, RootVisualDictTuple> rootVisualDict;
        /// <summary>
        /// Elements entered and not yet left, innermost on top. Leaving an inner element hands the
        /// pointer back to the element beneath it.
        /// </summary>
        private static Stack<FrameworkElement> nestedElements;
        #endregion

        #region Construction

        /// <summary>
        /// Defaults: BetweenShowDelay 100 ms, InitialShowDelay 400 ms, ShowDuration 5000 ms,
        /// Placement Mouse. The three integer timing properties get PositiveValueValidation as
        /// their validation callback. Content and template registrations have change callbacks, and
        /// those callbacks are what register an element.
        /// </summary>
        static RadToolTipService()
        {
            ToolTipOpeningEvent = EventManager.RegisterRoutedEvent("ToolTipOpening", RoutingStrategy.Direct,
                typeof(RoutedEventHandler), typeof(RadToolTipService));
            ToolTipClosingEvent = EventManager.RegisterRoutedEvent("ToolTipClosing", RoutingStrategy.Direct, 
                typeof(RoutedEventHandler), typeof(RadToolTipService));

            //BetweenShowDelayProperty
            BetweenShowDelayProperty = DependencyPropertyExtensions.RegisterAttached("BetweenShowDelay",
                typeof(Int32), typeof(RadToolTipService),
                new FrameworkPropertyMetadata(100), PositiveValueValidation);

            //HorizontalOffsetProperty
            HorizontalOffsetProperty = DependencyProperty.RegisterAttached("HorizontalOffset",
                typeof(Double), typeof(RadToolTipService), new PropertyMetadata(0.0));

            //InitialShowDelayProperty
            InitialShowDelayProperty = DependencyPropertyExtensions.RegisterAttached("InitialShowDelay",
                typeof(Int32), typeof(RadToolTipService),
                new FrameworkPropertyMetadata(400), PositiveValueValidation);

            //IsEnabledProperty
            IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled",
                typeof(Boolean), typeof(RadToolTipService), new PropertyMetadata(true));

            //PlacementProperty
            PlacementProperty = DependencyProperty.RegisterAttached("Placement",
                typeof(PlacementMode), typeof(RadToolTipService), 
                new PropertyMetadata(PlacementMode.Mouse));

            //PlacementRectangleProperty
            PlacementRectangleProperty = DependencyProperty.RegisterAttached("PlacementRectangle",
                typeof(Rect), typeof(RadToolTipService), new PropertyMetadata(Rect.Empty));

            //PlacementTargetProperty
            PlacementTargetProperty = DependencyProperty.RegisterAttached("PlacementTarget",
                typeof(UIElement), typeof(RadToolTipService), new FrameworkPropertyMetadata(null));

            //ShowDurationProperty
            ShowDurationProperty = DependencyPropertyExtensions.RegisterAttached("ShowDuration",
                typeof(Int32), typeof(RadToolTipService),
                new FrameworkPropertyMetadata(5000), PositiveValueValidation);

            //VerticalOffsetProperty
            VerticalOffsetProperty = DependencyProperty.RegisterAttached("VerticalOffset",
                typeof(Double), typeof(RadToolTipService), new FrameworkPropertyMetadata(0.0));

            //ToolTipContenetProperty
            ToolTipContentProperty = DependencyProperty.RegisterAttached("ToolTipContent",
                typeof(Object), typeof(RadToolTipService), 
                new PropertyMetadata(null, OnToolTipContentChanged));
            //ToolTipContentTemplateProperty
            ToolTipContentTemplateProperty = DependencyProperty.RegisterAttached("ToolTipContentTemplate",
                typeof(DataTemplate), typeof(RadToolTipService), 
                new PropertyMetadata(null, OnToolTipContentTemplateChanged));

            //IsOpenProperty
            IsOpenPropertyKey = DependencyPropertyExtensions.RegisterAttachedReadOnly("IsOpen",
                typeof(Boolean), typeof(RadToolTipService), new FrameworkPropertyMetadata(false));

            //IsToolTipRegisteredProperty
            IsToolTipRegisteredProperty = DependencyProperty.RegisterAttached("IsToolTipRegistered",
                typeof(Boolean), typeof(RadToolTipService), 
                new FrameworkPropertyMetadata(false));

            rootVisualDict = new Dictionary<FrameworkElement, RootVisualDictTuple>();
            nestedElements = new Stack<FrameworkElement>();

            // The public identifier comes from the read-only key, so GetIsOpen reads the same
            // property that SetIsOpen writes.
            IsOpenProperty = IsOpenPropertyKey.DependencyProperty;
        }

        /// <summary>
        /// Zero counts as valid. A zero BetweenShowDelay turns the between-show window off, and a
        /// zero InitialShowDelay starts the timer with a zero interval.
        /// </summary>
        private static bool PositiveValueValidation(object o)
        {
            return ((Int32)o) >= 0;
        }
        #endregion

        #region RoutedEvents Handlers

        /// <summary>
        /// Any target that is not a UIElement, null included, is rejected with
        /// ArgumentNullException. The three handler methods below use the same check.
        /// </summary>
        public static void AddToolTipOpeningHandler(DependencyObject target, RoutedEventHandler handler)
        {
            UIElement element = target as UIElement;
            if (target is UIElement == false)
            {
                throw new ArgumentNullException("target");
            }
            element.AddHandler(ToolTipOpeningEvent, handler);
        }

        public static void RemoveToolTipOpeningHandler(DependencyObject target, RoutedEventHandler handler)
        {
            UIElement element = target as UIElement;
            if (target is UIElement == false)
            {
                throw new ArgumentNullException("target");
            }
            element.RemoveHandler(ToolTipOpeningEvent, handler);
        }

        public static void AddToolTipClosingHandler(DependencyObject target, RoutedEventHandler handler)
        {
            UIElement element = target as UIElement;
            if (target is UIElement == false)
            {
                throw new ArgumentNullException("target");
            }
            element.AddHandler(ToolTipClosingEvent, handler);
        }

        public static void RemoveToolTipClosingHandler(DependencyObject target, RoutedEventHandler handler)
        {
            UIElement element = target as UIElement;
            if (target is UIElement == false)
            {
                throw new ArgumentNullException("target");
            }
            element.RemoveHandler(ToolTipClosingEvent, handler);
        }

        /// <summary>
        /// The event is raised on the owner itself; Direct routing keeps it from travelling up or
        /// down the tree.
        /// </summary>
        private static void RaiseToolTipOpening(FrameworkElement target)
        {
            RadRoutedEventArgs e = new RadRoutedEventArgs(ToolTipOpeningEvent);
            target.RaiseEvent(e);
        }

        private static void RaiseToolTipClosing(FrameworkElement target)
        {
            RadRoutedEventArgs e = new RadRoutedEventArgs(ToolTipClosingEvent);
            target.RaiseEvent(e);
        }
        #endregion

        #region DependencyProperties Helpers

        /// <summary>
        /// Each getter and setter below throws ArgumentNullException for a null element and
        /// otherwise reads or writes the attached value.
        /// </summary>
        public static int GetBetweenShowDelay(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (int)element.GetValue(RadToolTipService.BetweenShowDelayProperty);
        }

        public static double GetHorizontalOffset(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (double)element.GetValue(RadToolTipService.HorizontalOffsetProperty);
        }

        public static int GetInitialShowDelay(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (int)element.GetValue(RadToolTipService.InitialShowDelayProperty);
        }

        public static bool GetIsEnabled(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (bool)element.GetValue(RadToolTipService.IsEnabledProperty);
        }

        /// <summary>
        /// Reports the flag that ShowTooltip sets and StopTimersAndHideTooltip clears on the owner,
        /// not the state of the shared RadToolTip itself.
        /// </summary>
        public static bool GetIsOpen(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (bool)element.GetValue(RadToolTipService.IsOpenProperty);
        }

        public static PlacementMode GetPlacement(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (PlacementMode)element.GetValue(RadToolTipService.PlacementProperty);
        }

        public static Rect GetPlacementRectangle(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (Rect)element.GetValue(RadToolTipService.PlacementRectangleProperty);
        }

        public static UIElement GetPlacementTarget(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (UIElement)element.GetValue(RadToolTipService.PlacementTargetProperty);
        }

        public static int GetShowDuration(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (int)element.GetValue(RadToolTipService.ShowDurationProperty);
        }

        public static double GetVerticalOffset(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (double)element.GetValue(RadToolTipService.VerticalOffsetProperty);
        }

        public static object GetToolTipContent(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (object)element.GetValue(RadToolTipService.ToolTipContentProperty);
        }

        public static DataTemplate GetToolTipContentTemplate(DependencyObject element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            return (DataTemplate)element.GetValue(RadToolTipService
                .ToolTipContentTemplateProperty);
        }

        /// <summary>
        /// Setting a new value fires OnToolTipContentChanged, and that registers the element for
        /// mouse tracking.
        /// </summary>
        public static void SetToolTipContent(DependencyObject element, object value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.ToolTipContentProperty, value);
        }

        public static void SetToolTipContentTemplate(DependencyObject element, DataTemplate value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.ToolTipContentTemplateProperty, value);
        }

        public static void SetBetweenShowDelay(DependencyObject element, int value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.BetweenShowDelayProperty, value);
        }
        
        public static void SetHorizontalOffset(DependencyObject element, double value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.HorizontalOffsetProperty, value);
        }
        
        public static void SetInitialShowDelay(DependencyObject element, int value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.InitialShowDelayProperty, value);
        }
        
        public static void SetIsEnabled(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.IsEnabledProperty, value);
        }

        /// <summary>
        /// Private, so only this service changes IsOpen; the property key allows writing despite
        /// the read-only registration.
        /// </summary>
        private static void SetIsOpen(DependencyObject element, bool value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.IsOpenPropertyKey, value);
        }

        public static void SetPlacement(DependencyObject element, PlacementMode value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.PlacementProperty, value);
        }

        public static void SetPlacementRectangle(DependencyObject element, Rect value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.PlacementRectangleProperty, value);
        }
        
        public static void SetPlacementTarget(DependencyObject element, UIElement value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.PlacementTargetProperty, value);
        }

        public static void SetShowDuration(DependencyObject element, int value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.ShowDurationProperty, value);
        }
        
        public static void SetVerticalOffset(DependencyObject element, double value)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }
            element.SetValue(RadToolTipService.VerticalOffsetProperty, value);
        }
        #endregion

        /// <summary>
        /// Stops the timer of the owner's root visual and closes the shared tooltip if it is open.
        /// The owner's root must already have an entry in rootVisualDict.
        /// </summary>
        public static void HideTooltip(FrameworkElement owner)
        {
            FrameworkElement rootVisual = GetRootVisual(owner);
            StopTimersAndHideTooltip(owner, rootVisual);
        }

        /// <summary>
        /// For a root with no entry this returns a fresh RadToolTip attached to nothing, so a
        /// caller reading IsOpen from it gets that new instance's value.
        /// </summary>
        internal static RadToolTip GetToolTipObject(FrameworkElement rootVisual)
        {
            RootVisualDictTuple rootVisualTuple;
            if (rootVisualDict.TryGetValue(rootVisual, out rootVisualTuple))
            {
                return rootVisualTuple.DefaultToolTip;
            }
            return new RadToolTip();
        }

        /// <summary>
        /// Both conditions are required: a template without content does not enable the tooltip.
        /// </summary>
        private static bool IsToolTipEnabled(DependencyObject o)
        {
            bool hasContent = GetToolTipContent(o) != null;
            return GetIsEnabled(o) && hasContent;
        }

        // Register/Unregister section
        private static void OnToolTipContentChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            // Registration runs on every change, including a change to null; RegisterTooltip
            // returns early for an element it has already seen.
            RegisterTooltip(sender as FrameworkElement);
        }

        private static void OnToolTipContentTemplateChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            RegisterTooltip(sender as FrameworkElement);
        }

        /// <summary>
        /// Does one-time setup per element. It hooks mouse enter and leave and makes sure the
        /// element's root visual has its shared tooltip and timer.
        /// </summary>
        private static void RegisterTooltip(FrameworkElement owner)
        {
            // The private attached flag is set before any handlers are added, so a second content
            // or template change does not attach the listeners twice.
            if ((bool)owner.GetValue(IsToolTipRegisteredProperty) == true)
            {
                return;
            }
            owner.SetValue(IsToolTipRegisteredProperty, true);

            // The listener forwards MouseEnter to OnMouseEnterElement, and its detach action
            // unsubscribes it from the owner.
            WeakEventListener<FrameworkElement, object, MouseEventArgs> mouseEnterListener
                = new WeakEventListener<FrameworkElement, object, MouseEventArgs>(owner);
            mouseEnterListener.OnEventAction =
                (instance, source, eventArgs) => OnMouseEnterElement(source, eventArgs);
            mouseEnterListener.OnDetachAction = (weakEventListener) => 
                owner.MouseEnter -= mouseEnterListener.OnEvent;
            owner.MouseEnter += mouseEnterListener.OnEvent;

            WeakEventListener<FrameworkElement, object, MouseEventArgs> mouseLeaveListener
                = new WeakEventListener<FrameworkElement, object, MouseEventArgs>(owner);
            mouseLeaveListener.OnEventAction =
                (instance, source, eventArgs) => OnMouseLeaveElement(source, eventArgs);
            mouseLeaveListener.OnDetachAction = (weakEventListener) =>
                 owner.MouseLeave -= mouseLeaveListener.OnEvent;
            owner.MouseLeave += mouseLeaveListener.OnEvent;

            // An element not yet in a window or presentation source has no root, so root setup
            // waits for its Loaded event.
            FrameworkElement rootVisual = GetRootVisual(owner);
            if (rootVisual != null)
            {
                CreateDefaultToolTipForRootVisual(rootVisual);
            }
            else
            {
                owner.Loaded += OnElementLoaded;
            }
        }
        /// <summary>
        /// The handler removes itself first, so reloading the element does not run this again;
        /// CreateDefaultToolTipForRootVisual ignores a null root.
        /// </summary>
        private static void OnElementLoaded(object sender, RoutedEventArgs e)
        {
            (sender as FrameworkElement).Loaded -= OnElementLoaded;
            CreateDefaultToolTipForRootVisual(GetRootVisual(sender as FrameworkElement));
        }

        /// <summary>
        /// Does nothing for a null root or one already present, so callers may invoke it
        /// repeatedly.
        /// </summary>
        private static void CreateDefaultToolTipForRootVisual(FrameworkElement rootVisual)
        {
            if (rootVisual == null || rootVisualDict.ContainsKey(rootVisual))
            {
                return;
            }

            // MouseMove is subscribed with handledEventsToo set to true, so the position is still
            // tracked when a child marks the event handled.
            rootVisual.AddHandler(FrameworkElement.MouseMoveEvent,
                new MouseEventHandler(OnMouseMove), true);

            // The parameterless tuple constructor creates the root's RadToolTip and its
            // DispatcherTimer.
            rootVisualDict.Add(rootVisual, new RootVisualDictTuple());

            // When the root unloads, its entry is removed. A popup's root is therefore registered
            // again on the next enter.
            rootVisual.Unloaded += OnRootVisualUnloaded;
        }

        /// <summary>
        /// Keeps the last pointer position reported by GetPosition(null); ShowTooltip copies it
        /// into the tooltip when the tooltip opens.
        /// </summary>
        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            FrameworkElement rootVisual = (sender as FrameworkElement);
            rootVisualDict[rootVisual].MousePosition = e.GetPosition(null);
        }

        /// <summary>
        /// Prefers the owning Window. Returns null when the element belongs to neither a window nor
        /// a presentation source.
        /// </summary>
        private static FrameworkElement GetRootVisual(FrameworkElement element)
        {
            // Content shown outside a window, such as in a popup, has the root of its presentation source.
            PresentationSource source = PresentationSource.FromVisual(element);
            return Window.GetWindow(element) ?? (source != null ? source.RootVisual as FrameworkElement : null);
        }

        private static void OnMouseEnterElement(object sender, MouseEventArgs e)
        {
            OnMouseEnterElement(sender as FrameworkElement);
        }

        /// <summary>
        /// Example with a parent P containing a child C: entering P makes the stack [P] and starts
        /// P's delay. Entering C then stops timers, hides any open tooltip, starts C's delay and
        /// makes the stack [P, C].
        /// </summary>
        private static void OnMouseEnterElement(FrameworkElement element)
        {
            currentRootVisual = GetRootVisual(element);
            // A popup's root is unloaded, and so forgotten, each time the popup closes.
            CreateDefaultToolTipForRootVisual(currentRootVisual);
            // Cancels any pending phase on this root before the previous tooltip is hidden and the
            // new one starts.
            StopTimers(currentRootVisual);

            if (currentElement != null)
            {
                RadToolTip previousToolTip = GetToolTipObject(currentRootVisual);
                // The closing event goes to the element that was under the pointer before this
                // one.
                StopTimersAndHideTooltip(currentElement, currentRootVisual);
            }

            // An element with no content or IsEnabled false is still made current and pushed, so
            // nesting stays tracked.
            if (IsToolTipEnabled(element))
            {
                BeginShowToolTip(element, currentRootVisual);
            }

            currentElement = element;
            nestedElements.Push(currentElement);
        }

        private static void OnMouseLeaveElement(object sender, MouseEventArgs e)
        {
            OnMouseLeaveElement(sender as FrameworkElement);
        }

        /// <summary>
        /// Continuing the P/C example: leaving C hides the tooltip and pops C. P is then popped and
        /// re-entered, which pushes it back, giving [P]. Leaving P empties the stack and clears
        /// both current fields.
        /// </summary>
        private static void OnMouseLeaveElement(FrameworkElement element)
        {
            RadToolTip toolTip = GetToolTipObject(currentRootVisual);
            // Captured before hiding, so the between-show window starts only if a tooltip was
            // actually visible.
            bool wasOpen = toolTip.IsOpen;
            StopTimersAndHideTooltip(element, currentRootVisual);

            if (IsToolTipEnabled(element) && wasOpen)
            {
                // The delay is read from currentElement, and the window runs on the same per-root
                // timer.
                StartBetweenShowTimer(currentElement, currentRootVisual);
            }

            if (nestedElements.Any())
            {
                // Removes the entry for the element being left.
                nestedElements.Pop();

                if (nestedElements.Any())
                {
                    // The parent is popped because OnMouseEnterElement pushes it again, keeping
                    // one stack entry per nesting level.
                    currentElement = nestedElements.Pop();
                    OnMouseEnterElement(currentElement);
                    return;
                }
            }

            // No registered element is under the pointer any more.
            currentElement = null;
            currentRootVisual = null;
        }

        /// <summary>
        /// Stops the root's timer and drops its entry, which discards that root's tooltip and
        /// timer; the next enter on this root creates new ones.
        /// </summary>
        private static void OnRootVisualUnloaded(object sender, RoutedEventArgs e)
        {
            FrameworkElement rootVisual = sender as FrameworkElement;
            rootVisual.Unloaded -= OnRootVisualUnloaded;
            if (rootVisualDict.ContainsKey(rootVisual))
            {
                StopTimers(rootVisualDict[rootVisual].Timer);
                rootVisualDict.Remove(rootVisual);
            }
            rootVisual.RemoveHandler(FrameworkElement.MouseMoveEvent,
                new MouseEventHandler(OnMouseMove));
        }

        // UI Update section
        private static void TransmitValue(DependencyObject source,
            DependencyProperty sourceProperty, DependencyObject target, DependencyProperty targetProperty)
        {
            // A binding set locally on the owner is copied as a Binding, so it keeps updating and
            // resolves against the tooltip's DataContext. Any other value is copied once, as it
            // stands at show time.
            object value = source.ReadLocalValue(sourceProperty);
            if (value is BindingExpression)
            {
                var binding = (value as BindingExpression).ParentBinding;
                BindingOperations.SetBinding(target, targetProperty, binding);
            }
            else
            {
                object val = source.GetValue(sourceProperty);
                target.SetValue(targetProperty, val);
            }
        }

        /// <summary>
        /// The tooltip is shared by every owner on a root, so each show resets content and template
        /// and copies every setting again. Values from the previous owner therefore never carry
        /// over.
        /// </summary>
        private static void UpdateToolTip(RadToolTip toolTip, FrameworkElement owner)
        {
            toolTip.Owner = owner;
            // DataContext is copied before content is transmitted, so a copied content binding
            // evaluates against the owner's data.
            toolTip.DataContext = owner.DataContext;

            // Cleared first, so an owner whose content is now null does not show the previous
            // owner's content.
            toolTip.ClearValue(RadToolTip.ContentProperty);
            if (GetToolTipContent(owner) != null)
            {
                TransmitValue(owner, RadToolTipService.ToolTipContentProperty,
                    toolTip, RadToolTip.ContentProperty);
            }

            toolTip.ClearValue(RadToolTip.ContentTemplateProperty);
            DataTemplate template = GetToolTipContentTemplate(owner);
            if (template != null)
            {
                toolTip.ContentTemplate = template;
            }

            // Offsets and placement settings are copied as plain values, not bindings.
            toolTip.HorizontalOffset = GetHorizontalOffset(owner);
            toolTip.VerticalOffset = GetVerticalOffset(owner);

            toolTip.Placement = GetPlacement(owner);

            toolTip.PlacementTarget = GetPlacementTarget(owner);

            toolTip.PlacementRectangle = GetPlacementRectangle(owner);
        }

        /// <summary>
        /// Inside a between-show window the tooltip opens at once; otherwise it waits
        /// InitialShowDelay on the root's timer.
        /// </summary>
        private static void BeginShowToolTip(FrameworkElement toolTipOwner,
            FrameworkElement rootVisual)
        {
            if (skipInitialShowDelay)
            {
                ShowTooltip(toolTipOwner, rootVisual);
            }
            else
            {
                StartInitialShowTimer(toolTipOwner, rootVisual);
            }
        }

        /// <summary>
        /// Checks again whether the tooltip is enabled, because content or IsEnabled may have
        /// changed during the initial delay.
        /// </summary>
        private static void ShowTooltip(FrameworkElement owner, FrameworkElement rootVisual)
        {
            if (!IsToolTipEnabled(owner))
            {
                return;
            }

            // ToolTipOpening is raised before UpdateToolTip, so handlers may still change the
            // owner's attached values and have them copied.
            RaiseToolTipOpening(owner);
            
            RadToolTip toolTip = GetToolTipObject(rootVisual);
            UpdateToolTip(toolTip, owner);

            // Requires the root to have an entry in rootVisualDict; the position is the last one
            // seen by OnMouseMove.
            toolTip.MousePosition = rootVisualDict[rootVisual].MousePosition;
            SetIsOpen(owner, true);
            toolTip.IsOpen = true;

            // Starts the show-duration phase, for example 5000 ms by default, after which
            // OnShowTimerEnded hides the tooltip.
            StartShowTimer(owner, rootVisual);
        }

        /// <summary>
        /// Always stops the root's timer; the closing event and the IsOpen updates happen only if
        /// the tooltip is open.
        /// </summary>
        private static void StopTimersAndHideTooltip(FrameworkElement owner, FrameworkElement rootVisual)
        {
            StopTimers(rootVisual);
            RadToolTip toolTip = GetToolTipObject(rootVisual);

            if (toolTip.IsOpen)
            {
                RaiseToolTipClosing(owner);
                SetIsOpen(owner, false);
                toolTip.IsOpen = false;
            }
        }

        /// <summary>
        /// All three phases share one timer per root. Each phase attaches its own Tick handler,
        /// which is removed either by StopTimers or by that handler when it fires, so only one
        /// phase is active at a time. With defaults the sequence is 400 ms wait, 5000 ms shown,
        /// then a 100 ms window.
        /// </summary>
        private static void StartInitialShowTimer(FrameworkElement owner, FrameworkElement rootVisual)
        {
            DispatcherTimer timer = rootVisualDict[rootVisual].Timer;
            currentElement = owner;
            timer.Tick += OnInitialShowTimerEnded;
            timer.Interval = TimeSpan.FromMilliseconds(GetInitialShowDelay(owner));
            timer.Start();
        }

        private static void StartShowTimer(FrameworkElement owner, FrameworkElement rootVisual)
        {
            DispatcherTimer timer = rootVisualDict[rootVisual].Timer;
            currentElement = owner;
            timer.Tick += OnShowTimerEnded;
            timer.Interval = TimeSpan.FromMilliseconds(GetShowDuration(owner));
            timer.Start();
        }

        /// <summary>
        /// Takes the timer of the given root and starts the between-show window on it.
        /// </summary>
        private static void StartBetweenShowTimer(FrameworkElement owner, FrameworkElement rootVisual)
        {
            DispatcherTimer timer = rootVisualDict[rootVisual].Timer;
            StartBetweenShowTimer(owner, timer);
        }

        /// <summary>
        /// A zero BetweenShowDelay skips the window and leaves skipInitialShowDelay unchanged.
        /// </summary>
        private static void StartBetweenShowTimer(FrameworkElement owner, DispatcherTimer timer)
        {
            if (GetBetweenShowDelay(owner) == 0)
            {
                return;
            }

            // Set before the timer starts, so an enter during the window opens the next tooltip at
            // once.
            skipInitialShowDelay = true;

            currentElement = owner;
            timer.Tick += OnBetweenShowTimerEnded;
            timer.Interval = TimeSpan.FromMilliseconds(GetBetweenShowDelay(owner));
            timer.Start();
        }

        private static void StopTimers(FrameworkElement rootVisual)
        {
            StopTimers(rootVisualDict[rootVisual].Timer);
        }

        /// <summary>
        /// All three phase handlers are removed; removing a handler that is not attached leaves the
        /// event unchanged.
        /// </summary>
        private static void StopTimers(DispatcherTimer timer)
        {
            timer.Tick -= OnInitialShowTimerEnded;
            timer.Tick -= OnShowTimerEnded;
            timer.Tick -= OnBetweenShowTimerEnded;
            timer.Stop();
        }

        /// <summary>
        /// Runs once: it detaches itself and stops the timer before showing the tooltip for
        /// currentElement on currentRootVisual.
        /// </summary>
        private static void OnInitialShowTimerEnded(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Tick -= OnInitialShowTimerEnded;
            (sender as DispatcherTimer).Stop();
            ShowTooltip(currentElement, currentRootVisual);
        }

        /// <summary>
        /// After the display time the tooltip is hidden, and the same timer begins the between-show
        /// window for that owner.
        /// </summary>
        private static void OnShowTimerEnded(object sender, EventArgs e)
        {
            DispatcherTimer timer = sender as DispatcherTimer;
            timer.Tick -= OnShowTimerEnded;
            timer.Stop();
            StopTimersAndHideTooltip(currentElement, currentRootVisual);

            StartBetweenShowTimer(currentElement, timer);
        }

        /// <summary>
        /// Ends the between-show window, so the next tooltip waits its full initial delay again.
        /// </summary>
        private static void OnBetweenShowTimerEnded(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Tick -= OnBetweenShowTimerEnded;
            (sender as DispatcherTimer).Stop();
            skipInitialShowDelay = false;
        }

        #region Nested classes

        /// <summary>
        /// Holds the per-root state: the shared tooltip, the timer every phase runs on, and the
        /// last mouse position.
        /// </summary>
        class RootVisualDictTuple
        {
            public RootVisualDictTuple(RadToolTip tooltip, DispatcherTimer timer)
            {
                DefaultToolTip = tooltip;
                Timer = timer;
            }

            /// <summary>
            /// Creates a new RadToolTip and a DispatcherTimer bound to the dispatcher of the
            /// current thread.
            /// </summary>
            public RootVisualDictTuple()
                : this(new RadToolTip(), new DispatcherTimer())
            { }

            /// <summary>
            /// Holds the default Point until the first MouseMove on this root.
            /// </summary>
            public Point MousePosition { get; set; }

            public RadToolTip DefaultToolTip { get; private set; }

            public DispatcherTimer Timer { get; private set; }
        }
        #endregion
    }
}

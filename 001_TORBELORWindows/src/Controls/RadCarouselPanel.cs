/*
 * Arranges child elements along a path geometry as a carousel. It works either as the items host
 * of an ItemsControl, realizing containers through the item container generator, or over its own
 * Children. Which items sit in which path slot is owned by a CarouselState and its
 * PathStateBehavior. Navigation calls (MoveBy, line, page, wheel, scroll and bring-into-view)
 * register view-state changes, and the StateChanged handler finishes animations and invalidates
 * layout. MeasureOverride then pulls the changes, realizes items, assigns path fractions and
 * passes a scheduled animation to pending, which the CompositionTarget.Rendering handler promotes
 * to running and advances frame by frame. Opacity, scale, skew and Z-order are all derived from
 * each item's path fraction.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Shapes;
using TORBELOR.Windows.Controls.Carousel;
using TORBELOR.Windows.Controls.Carousel.Animations;
using TORBELOR.Windows.Controls.Carousel.State;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Virtualizing panel that positions items on a path through render transforms rather than
    /// layout slots, and exposes one-dimensional item scrolling through IScrollInfo.
    /// </summary>
    [TORBELORToolboxCategory("Navigation")]
    public class RadCarouselPanel : VirtualizingPanel, IScrollInfo
    { 
        #region Attached properties

        /// <summary>
        /// Bubbling event raised by OnIsAnimatingChanged each time the read-only IsAnimating value
        /// flips.
        /// </summary>
        public static readonly RoutedEvent IsAnimatingChangedEvent = EventManager.RegisterRoutedEvent("IsAnimatingChanged", RoutingStrategy.Bubble,
            typeof (RoutedEventHandler), typeof (RadCarouselPanel));

        /// <summary>
        /// Bubbling event raised from OnTopContainerChanged when UpdateZIndexOnChildren stores a
        /// different element as TopContainer.
        /// </summary>
        public static readonly RoutedEvent TopContainerChangedEvent = EventManager.RegisterRoutedEvent("TopContainerChanged", RoutingStrategy.Bubble,
                                                                                                       typeof(RoutedEventHandler), typeof(RadCarouselPanel));


        /// <summary>
        /// Bubbling event raised only when IsSelectedTopItem turns true; its source is the element
        /// remembered in BringIntoViewItem.
        /// </summary>
        public static readonly RoutedEvent SelectedIsTopItemEvent = EventManager.RegisterRoutedEvent("SelectedIsTopItem", RoutingStrategy.Bubble,
                                                                                                       typeof(RoutedEventHandler), typeof(RadCarouselPanel));

        
        /// <summary>
        /// Set to true by HandleBringIntoViewItem when the remembered item ends an animation on the
        /// top fraction, and reset to false by InitializeCompositingTargetRenderingAnimation when
        /// the next animation starts, so the event can fire again.
        /// </summary>
        public static readonly DependencyProperty IsSelectedTopItemProperty;

        #endregion

        #region Properties

        /// <summary>
        /// Sizes substituted by RestrictInfiniteSize when the parent measures with an infinite
        /// constraint, such as inside a StackPanel or ScrollViewer.
        /// </summary>
        private const double DefaultHeight = 400;
        private const double DefaultWidth = 400;

        /// <summary>
        /// Coerced to at least 1 by CoerceItemsPerPage; a change rebuilds the animation path and is
        /// also the step size for page navigation.
        /// </summary>
        public static readonly DependencyProperty ItemsPerPageProperty;
        public static readonly DependencyProperty IsPathVisibleProperty;
        public static readonly DependencyProperty ItemsMovementAnimationDurationProperty;
        /// <summary>
        /// Coerced into the range 0 to 1; marks the point on the path where the top item sits and
        /// from which Z-order is computed.
        /// </summary>
        public static readonly DependencyProperty TopItemPathFractionProperty;
        public static readonly DependencyProperty IsScalingEnabledProperty;
        public static readonly DependencyProperty IsOpacityEnabledProperty;
        public static readonly DependencyProperty IsSkewAngleXEnabledProperty;
        public static readonly DependencyProperty IsSkewAngleYEnabledProperty;
        public static readonly DependencyProperty OpacityStopsProperty;
        public static readonly DependencyProperty ScaleStopsProperty;
        public static readonly DependencyProperty SkewAngleXStopsProperty;
        public static readonly DependencyProperty SkewAngleYStopsProperty;
        /// <summary>
        /// Passed to CarouselPath.UpdatePathTransform during measure to inset the path inside the
        /// panel.
        /// </summary>
        public static readonly DependencyProperty PathPaddingProperty;
        /// <summary>
        /// Public read-only face of topContainerPropertyKey; only this class can write it through
        /// the key.
        /// </summary>
        public static readonly DependencyProperty TopContainerProperty;
        public static readonly DependencyProperty IsAnimatingProperty;
        public static readonly DependencyProperty AutoLoadItemsProperty;
        public static readonly DependencyProperty IsContinuousProperty;

        /// <summary>
        /// Holds the Path actually in use, either the user Path or defaultPath; it affects measure
        /// and a change snaps any running animation to its end.
        /// </summary>
        private static readonly DependencyProperty renderedPathProperty;
        /// <summary>
        /// Attached per child; -1 means the child is not placed on the path, and GetPathFraction
        /// also returns -1 for a null element.
        /// </summary>
        private static readonly DependencyProperty pathFractionProperty;
        /// <summary>
        /// Attached per child to carry per-item animation data for the movement animations.
        /// </summary>
        private static readonly DependencyProperty itemMovementAnimationDataProperty;
        private static readonly DependencyPropertyKey topContainerPropertyKey;
        private static readonly DependencyPropertyKey isAnimatingPropertyKey;

        /// <summary>
        /// Built once in the constructor and adopted by EnsurePath whenever Path is null.
        /// </summary>
        private readonly Path defaultPath;
        /// <summary>
        /// Placeholders for the items currently placed on the path, with flags for which still need
        /// a visual element and which are marked for pruning.
        /// </summary>
        private readonly VisibleItemsCollection visibleItems;
        /// <summary>
        /// User-supplied path; stays null until set, in which case the default path is used.
        /// </summary>
        private Path path;
        /// <summary>
        /// CarouselPath built from RenderedPath and ItemsPerPage; provides the control points, the
        /// top control point and the transformed geometry that is drawn.
        /// </summary>
        private CarouselPath animationPath;
        /// <summary>
        /// Animations move through three stages: scheduledAnimation waits for the next measure
        /// pass, pendingAnimation waits for the next rendering frame, and runningAnimation is
        /// advanced on every frame until it finishes.
        /// </summary>
        private PathAnimation pendingAnimation;
        private PathAnimation runningAnimation;
        private PathAnimation scheduledAnimation;
        /// <summary>
        /// True while ClearItemsOnStateUpdate removes children, so layout passes triggered by that
        /// removal return the current size instead of re-entering the state update.
        /// </summary>
        private bool isRecreatingItems;
        /// <summary>
        /// Caches that resolve to the user stop collection or to a default one; filled lazily by
        /// the Internal* stop properties.
        /// </summary>
        private PathStopCollection internalScaleStops;
        private PathStopCollection internalOpacityStops;
        private PathStopCollection internalSkewAngleXStops;
        private PathStopCollection internalSkewAngleYStops;
        /// <summary>
        /// Stored only to satisfy IScrollInfo; nothing else in this class reads them.
        /// </summary>
        private bool verticalScroll;
        private bool horizontalScroll;
        private ScrollViewer scrollOwner;
        /// <summary>
        /// Replaced wholesale by InitializeCarouselState, which detaches the handler from the old
        /// instance first.
        /// </summary>
        private CarouselState carouselState;
        private ISourceCollectionInfoProvider collectionInfoProvider;
        /// <summary>
        /// Translation added to every item's path transform and copied into animations;
        /// InvalidatePathOffset resets it to zero.
        /// </summary>
        private Point pathOffset = new Point(0, 0);

        /// <summary>
        /// Registers every dependency property and read-only key; each public read-only property is
        /// taken from its key only after that key is registered.
        /// </summary>
        static RadCarouselPanel()
        {
            IsSelectedTopItemProperty = DependencyProperty.Register("IsSelectedTopItem", typeof (bool), typeof (RadCarouselPanel), new PropertyMetadata(false,
                                                                                                                 IsSelectedTopItemPropertyChanged));
             // Lets a theme supply the default style for this panel type.
             DefaultStyleKeyProperty.OverrideMetadata(typeof(RadCarouselPanel), new FrameworkPropertyMetadata(typeof(RadCarouselPanel)));
            renderedPathProperty = DependencyProperty.Register("RenderedPath", typeof(Path), typeof(RadCarouselPanel),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, OnRenderedPathChanged));
            // Attached registration with a default of -1, so an untouched child reads as off the
            // path.
            pathFractionProperty = DependencyProperty.RegisterAttached("PathFraction", typeof(double), typeof(RadCarouselPanel), new PropertyMetadata(-1d));

            itemMovementAnimationDataProperty = DependencyProperty.RegisterAttached("ItemMovementAnimationDataFraction",
                typeof (PathAnimationData), typeof (RadCarouselPanel));
            // Default of five items on the path, with coercion to at least one.
            ItemsPerPageProperty = DependencyProperty.Register("ItemsPerPage", typeof(int), typeof(RadCarouselPanel),
                new PropertyMetadata(5, OnItemsPerPageChanged, CoerceItemsPerPage));
            IsPathVisibleProperty = DependencyProperty.Register("IsPathVisible", typeof(bool), typeof(RadCarouselPanel),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
            // Default movement duration of 300 milliseconds, copied into each animation by
            // PrepareAnimation.
            ItemsMovementAnimationDurationProperty = DependencyProperty.Register("ItemsMovementAnimationDuration", typeof(TimeSpan), typeof(RadCarouselPanel),
                new FrameworkPropertyMetadata(new TimeSpan(0, 0, 0, 0, 300), OnItemsMovementAnimationDurationChanged));
            // Default 0.5 puts the top item at the middle of the path.
            TopItemPathFractionProperty = DependencyProperty.Register("TopItemPathFraction", typeof(double), typeof(RadCarouselPanel),
                new PropertyMetadata(0.5, TopItemPathFractionPropertyChanged, TopItemPathFractionPropertyChanging));
            // Scaling and opacity effects start on, the two skew effects start off; every toggle
            // recomputes the visualization of all children.
            IsScalingEnabledProperty = DependencyProperty.Register("IsScalingEnabled", typeof(bool), typeof(RadCarouselPanel),
                new UIPropertyMetadata(true, EffectsIsEnabledPropertyChanged));
            IsOpacityEnabledProperty = DependencyProperty.Register("IsOpacityEnabled", typeof(bool), typeof(RadCarouselPanel),
                new UIPropertyMetadata(true, EffectsIsEnabledPropertyChanged));
            IsSkewAngleXEnabledProperty = DependencyProperty.Register("IsSkewAngleXEnabled", typeof(bool), typeof(RadCarouselPanel),
                new UIPropertyMetadata(false, EffectsIsEnabledPropertyChanged));
            IsSkewAngleYEnabledProperty = DependencyProperty.Register("IsSkewAngleYEnabled", typeof(bool), typeof(RadCarouselPanel),
                new UIPropertyMetadata(false, EffectsIsEnabledPropertyChanged));
            // Stop collections default to null, in which case the Internal* properties fall back
            // to DefaultStopCollections.
            OpacityStopsProperty = DependencyProperty.Register("OpacityStops", typeof(PathStopCollection), typeof(RadCarouselPanel),
                new UIPropertyMetadata(null, StopCollectionPropertyChanged));
            ScaleStopsProperty = DependencyProperty.Register("ScaleStops", typeof(PathStopCollection), typeof(RadCarouselPanel),
                new UIPropertyMetadata(null, StopCollectionPropertyChanged));
            SkewAngleXStopsProperty = DependencyProperty.Register("SkewAngleXStops", typeof(PathStopCollection), typeof(RadCarouselPanel),
                new UIPropertyMetadata(null, StopCollectionPropertyChanged));
            SkewAngleYStopsProperty = DependencyProperty.Register("SkewAngleYStops", typeof(PathStopCollection), typeof(RadCarouselPanel),
                new UIPropertyMetadata(null, StopCollectionPropertyChanged));
            // Padding invalidates measure, arrange and render because the path transform depends
            // on it.
            PathPaddingProperty = DependencyProperty.Register("PathPadding", typeof(Thickness), typeof(RadCarouselPanel),
                                                              new FrameworkPropertyMetadata(new Thickness(0), FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsRender));
            // Read-only and changed only through SetValue with the key inside
            // UpdateZIndexOnChildren.
            topContainerPropertyKey = DependencyProperty.RegisterReadOnly("TopContainer", typeof (UIElement), typeof (RadCarouselPanel), new UIPropertyMetadata(null, OnTopContainerChanged));
            TopContainerProperty = topContainerPropertyKey.DependencyProperty;

            // Written only with the key: true when an animation begins, false in
            // FinishRunningAnimation.
            isAnimatingPropertyKey = DependencyProperty.RegisterReadOnly("IsAnimating", typeof (bool), typeof (RadCarouselPanel), new UIPropertyMetadata(false, OnIsAnimatingChanged));
            IsAnimatingProperty = isAnimatingPropertyKey.DependencyProperty;

            // Default true; the value is pushed into the state behavior on change and again on
            // every InitializeCarouselState.
            AutoLoadItemsProperty = DependencyProperty.Register("AutoLoadItems", typeof(bool), typeof(RadCarouselPanel),
                new UIPropertyMetadata(true, OnAutoLoadItemsChanged));

            // Switching this swaps the whole carousel state between a continuous and a default
            // behavior.
            IsContinuousProperty = DependencyProperty.Register("IsContinuous", typeof(bool), typeof(RadCarouselPanel), new PropertyMetadata(false, OnIsContinuousChanged));
        }

        /// <summary>
        /// Forwarded to the current PathStateBehavior by OnAutoLoadItemsChanged.
        /// </summary>
        public bool AutoLoadItems
        {
            get { return (bool)GetValue(AutoLoadItemsProperty); }
            set { SetValue(AutoLoadItemsProperty, value); }
        }

        /// <summary>
        /// Reports whether the item chosen by a selecting bring-into-view call has arrived at the
        /// top position.
        /// </summary>
        public bool IsSelectedTopItem
        {
            get { return (bool)GetValue(IsSelectedTopItemProperty); }
            set { SetValue(IsSelectedTopItemProperty, value); }
        }

        /// <summary>
        /// Inset applied to the path when it is fitted into the measured size.
        /// </summary>
        public Thickness PathPadding
        {
            get { return (Thickness)GetValue(PathPaddingProperty); }
            set { SetValue(PathPaddingProperty, value); }
        }

        /// <summary>
        /// Changing it also retimes any scheduled, pending or running animation.
        /// </summary>
        public TimeSpan ItemsMovementAnimationDuration
        {
            get { return (TimeSpan)GetValue(ItemsMovementAnimationDurationProperty); }
            set { SetValue(ItemsMovementAnimationDurationProperty, value); }
        }

        /// <summary>
        /// Plain flags required by IScrollInfo and set by the owning ScrollViewer.
        /// </summary>
        public bool CanHorizontallyScroll { get { return horizontalScroll; } set { horizontalScroll = value; } }
        public bool CanVerticallyScroll { get { return verticalScroll; } set { verticalScroll = value; } }

        /// <summary>
        /// Fraction along the path, from 0 to 1, where the top element control point is placed.
        /// </summary>
        public double TopItemPathFraction
        {
            get { return (double)GetValue(TopItemPathFractionProperty); }
            set { SetValue(TopItemPathFractionProperty, value); }
        }

        public bool IsScalingEnabled
        {
            get { return (bool)GetValue(IsScalingEnabledProperty); }
            set { SetValue(IsScalingEnabledProperty, value); }
        }

        public bool IsOpacityEnabled
        {
            get { return (bool)GetValue(IsOpacityEnabledProperty); }
            set { SetValue(IsOpacityEnabledProperty, value); }
        }

        public bool IsSkewAngleXEnabled
        {
            get { return (bool)GetValue(IsSkewAngleXEnabledProperty); }
            set { SetValue(IsSkewAngleXEnabledProperty, value); }
        }

        public bool IsSkewAngleYEnabled
        {
            get { return (bool)GetValue(IsSkewAngleYEnabledProperty); }
            set { SetValue(IsSkewAngleYEnabledProperty, value); }
        }

        /// <summary>
        /// Null means the default opacity stops are used.
        /// </summary>
        public PathStopCollection OpacityStops
        {
            get { return (PathStopCollection)GetValue(OpacityStopsProperty); }
            set { SetValue(OpacityStopsProperty, value); }
        }

        public PathStopCollection ScaleStops
        {
            get { return (PathStopCollection)GetValue(ScaleStopsProperty); }
            set { SetValue(ScaleStopsProperty, value); }
        }

        public PathStopCollection SkewAngleXStops
        {
            get { return (PathStopCollection)GetValue(SkewAngleXStopsProperty); }
            set { SetValue(SkewAngleXStopsProperty, value); }
        }

        /// <summary>
        /// Number of control points on the animation path and the step used by PageUp, PageDown,
        /// PageLeft and PageRight.
        /// </summary>
        public int ItemsPerPage
        {
            get { return (int)GetValue(ItemsPerPageProperty); }
            set { SetValue(ItemsPerPageProperty, value); }
        }

        public PathStopCollection SkewAngleYStops
        {
            get { return (PathStopCollection)GetValue(SkewAngleYStopsProperty); }
            set { SetValue(SkewAngleYStopsProperty, value); }
        }

        /// <summary>
        /// Element currently closest to TopItemPathFraction, recomputed every time Z-indexes are
        /// updated.
        /// </summary>
        public UIElement TopContainer { get { return (UIElement)GetValue(TopContainerProperty); } }
        /// <summary>
        /// True from the frame an animation begins until FinishRunningAnimation runs.
        /// </summary>
        public bool IsAnimating { get { return (bool)GetValue(IsAnimatingProperty); } }

        /// <summary>
        /// Setting a new path clears RenderedPath, which also snaps a running animation to its end,
        /// so that EnsurePath adopts the new path on the next layout pass.
        /// </summary>
        public Path Path
        {
            get { return path; }
            set
            {
                path = value;
                RenderedPath = null;
                Invalidate(true);
            }
        }

        /// <summary>
        /// When true, OnRender strokes the current animation path geometry.
        /// </summary>
        public bool IsPathVisible
        {
            get { return (bool)GetValue(IsPathVisibleProperty); }
            set { SetValue(IsPathVisibleProperty, value); }
        }

        /// <summary>
        /// True selects ContinuousPathStateBehavior, false selects DefaultPathStateBehavior.
        /// </summary>
        public bool IsContinuous
        {
            get { return (bool)GetValue(IsContinuousProperty); }
            set { SetValue(IsContinuousProperty, value); }
        }

        /// <summary>
        /// Read-only access to the three animation stages for code elsewhere in the assembly.
        /// </summary>
        internal PathAnimation RunningAnimation { get { return runningAnimation; } }
        internal PathAnimation ScheduledAnimation { get { return scheduledAnimation; } }
        internal PathAnimation PendingAnimation { get { return pendingAnimation; } }

        /// <summary>
        /// Item remembered by a selecting BringItemIntoView call; after an animation ends it is
        /// compared with the top fraction to raise SelectedIsTopItem.
        /// </summary>
        private UIElement BringIntoViewItem { get; set; }

        #endregion

        #region Public API

        /// <summary>
        /// Ends any running animation first so the offset is computed from settled positions. As
        /// items host, only CarouselItem containers resolve to an index, through their data item;
        /// any other element gives -1 and the call returns. Without an items host the element
        /// itself is looked up.
        /// </summary>
        public void BringItemIntoView(UIElement item, bool isItemSelected)
        {
            FinishRunningAnimation();
            int index = -1;
            if (IsItemsHost)
            {
                var carouselItem = item as CarouselItem;
                if (carouselItem != null)
                {
                    index = collectionInfoProvider.GetItemIndex(carouselItem.Item);
                }
            }
            else
            {
                index = collectionInfoProvider.GetItemIndex(item);
            }

            if (index < 0)
            {
                return;
            }
            // Only selecting calls overwrite the remembered item; a non-selecting call leaves the
            // previous one in place.
            if (isItemSelected)
            {
                BringIntoViewItem = item;
            }
            BringIndexIntoView(index);
        }

        /// <summary>
        /// Forgets the remembered item, so HandleBringIntoViewItem no longer raises
        /// SelectedIsTopItem.
        /// </summary>
        public void ClearSelectedItem()
        {
            BringIntoViewItem = null;
        }

        /// <summary>
        /// Works only as items host, because the data item is resolved through the source
        /// collection info.
        /// </summary>
        public void BringDataItemIntoView(object dataItem)
        {
            if(!IsItemsHost)
            {
                return;
            }
            FinishRunningAnimation();
            var index = collectionInfoProvider.GetItemIndex(dataItem);
            if (index < 0)
            {
                return;
            }
            BringIndexIntoView(index);
        }

        /// <summary>
        /// Moves the carousel by a number of item slots; the state behavior turns the current state
        /// and the displacement into a change, which is registered on carouselState and applied in
        /// the next measure pass through UpdateCarouselState.
        /// </summary>
        public void MoveBy(int displacement)
        {
            carouselState.RegisterViewStateChange(carouselState.StateBehavior.GetStateChangeForOffsetChange(carouselState.GetCurrentStateData(), displacement));
        }

        /// <summary>
        /// Line and wheel steps move one slot: down and right by +1, up and left by -1.
        /// </summary>
        public void LineDown()
        {
            MoveBy(1);
        }

        public void LineLeft()
        {
            MoveBy(-1);
        }

        public void LineRight()
        {
            MoveBy(1);
        }

        public void LineUp()
        {
            MoveBy(-1);
        }

        /// <summary>
        /// Returns an empty rectangle and does not scroll; bringing an item into view is done
        /// through BringItemIntoView or BringIndexIntoView.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            return new Rect(0, 0, 0, 0);
        }

        public void MouseWheelDown()
        {
            MoveBy(1);
        }

        public void MouseWheelLeft()
        {
            MoveBy(-1);
        }

        public void MouseWheelRight()
        {
            MoveBy(1);
        }

        public void MouseWheelUp()
        {
            MoveBy(-1);
        }

        /// <summary>
        /// Page steps move ItemsPerPage slots; coercion keeps the step at least 1.
        /// </summary>
        public void PageDown()
        {
            MoveBy(ItemsPerPage);
        }

        public void PageLeft()
        {
            MoveBy(-ItemsPerPage);
        }

        public void PageRight()
        {
            MoveBy(ItemsPerPage);
        }

        public void PageUp()
        {
            MoveBy(-ItemsPerPage);
        }

        /// <summary>
        /// Both axes route through ScrollTrackMoveBy, so either scrollbar drives the same item
        /// offset.
        /// </summary>
        public void SetHorizontalOffset(double offset)
        {
            ScrollTrackMoveBy(offset);
        }

        public void SetVerticalOffset(double offset)
        {
            ScrollTrackMoveBy(offset);
        }

        /// <summary>
        /// The carousel scrolls along one axis of items, so horizontal and vertical members report
        /// the same active offset, viewport and extent values from carouselState.
        /// </summary>
        public double VerticalOffset { get { return carouselState.ActiveViewportOffset; } }
        public double ViewportHeight { get { return carouselState.ActiveViewportHeight; } }
        public double ViewportWidth { get { return carouselState.ActiveViewportHeight; } }
        public double ExtentHeight { get { return carouselState.ActiveExtentHeight; } }
        public double ExtentWidth { get { return carouselState.ActiveExtentHeight; } }
        public double HorizontalOffset { get { return carouselState.ActiveViewportOffset; } }
        /// <summary>
        /// Assigned by a hosting ScrollViewer; while it is null, scroll data changes are not
        /// reported.
        /// </summary>
        public ScrollViewer ScrollOwner { get { return scrollOwner; } set { scrollOwner = value; } }

        #endregion

        #region Routed events

        /// <summary>
        /// CLR wrappers over the routed events so handlers can be attached with ordinary event
        /// syntax.
        /// </summary>
        public event RoutedEventHandler TopContainerChanged
        {
            add { AddHandler(TopContainerChangedEvent, value); }
            remove { RemoveHandler(TopContainerChangedEvent, value); }
        }

        public event RoutedEventHandler IsAnimatingChanged
        {
            add { AddHandler(IsAnimatingChangedEvent, value); }
            remove { RemoveHandler(IsAnimatingChangedEvent, value); }
        }

        public event RoutedEventHandler SelectedIsTopItem
        {
            add { AddHandler(SelectedIsTopItemEvent, value); }
            remove { RemoveHandler(SelectedIsTopItemEvent, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The default path, visible item set and carousel state are all created before the panel
        /// is used; Loaded registers the initial state change and hooks clicks.
        /// </summary>
        public RadCarouselPanel()
        {
            defaultPath = CreateDefaultPath();
            Loaded += OnCarouselPanelLoaded;
            Unloaded += OnCarouselPanelUnloaded;
            visibleItems = new VisibleItemsCollection();
            // AutoLoadItems still holds its default here unless a value was set earlier, and it is
            // copied into the new behavior.
            InitializeCarouselState();
        }

        #endregion

        #region Internal API

        /// <summary>
        /// Stores the item's position on the path; -1 marks it as off the path.
        /// </summary>
        internal static void SetPathFraction(UIElement element, double value)
        {
            element.SetValue(pathFractionProperty, value);
        }

        /// <summary>
        /// A null element reads as -1, so callers such as HandleBringIntoViewItem and
        /// FindClosestElementToPathFraction tolerate missing containers.
        /// </summary>
        internal static double GetPathFraction(UIElement element)
        {
            if (element == null)
            {
                return -1;
            }
            return (double)element.GetValue(pathFractionProperty);
        }

        internal static void SetPathAnimationData(UIElement element, PathAnimationData value)
        {
            element.SetValue(itemMovementAnimationDataProperty, value);
        }

        internal static PathAnimationData GetPathAnimationData(UIElement element)
        {
            return (PathAnimationData)element.GetValue(itemMovementAnimationDataProperty);
        }

        /// <summary>
        /// A change without an animation is applied without animating. If the running animation
        /// reports IsOpposite for the new one, the running animation is reversed in place and the
        /// new one is discarded; otherwise the running animation is ended and the new one
        /// scheduled.
        /// </summary>
        internal void ScheduleAnimationOnStateUpdate(ViewStateChangeData viewStateUpdate)
        {
            if (viewStateUpdate.NewStateTransitionAnimation == null)
            {
                return;
            }
            var animation = viewStateUpdate.NewStateTransitionAnimation;
            if (ShouldReverseCurrentAnimation(animation))
            {
                ReverseCurrentAnimation();
                return;
            }
            StartNewAnimation(animation);
        }

        /// <summary>
        /// Placeholders with ItemIndex -1 are empty slots and are skipped; the rest are returned in
        /// reverse path-state order, and an entry can be null when a container for that index is
        /// not realized.
        /// </summary>
        internal List<UIElement> GetOrderedVisibleItems()
        {
            var placeholders = GetCurrentPathState().Where(p => p.ItemIndex != -1).Reverse();
            var orderedItems = new List<UIElement>();
            foreach (var placeholder in placeholders)
            {
                orderedItems.Add(GetItemByIndex(placeholder.ItemIndex));
            }
            return orderedItems;
        }

        /// <summary>
        /// Resets the path offset first. With invalidateVisual true only InvalidateVisual is
        /// called, which in WPF invalidates arrange and render but not measure; with false both
        /// measure and arrange are invalidated so a state update runs.
        /// </summary>
        internal void Invalidate(bool invalidateVisual)
        {
            InvalidatePathOffset();
            if (invalidateVisual)
            {
                InvalidateVisual();
                return;
            }
            InvalidateMeasure();
            InvalidateArrange();
        }

        internal void InvalidatePathOffset()
        {
            pathOffset.X = 0;
            pathOffset.Y = 0;
        }

        /// <summary>
        /// Registers a change whose old and new state are the same, with no animation and a
        /// Recreate UI action, so UpdateCarouselState removes every container and rebuilds the
        /// items from scratch.
        /// </summary>
        internal void ReCreateItemsOnPath()
        {
            if (!IsItemsHost)
            {
                return;
            }
            var stateData = carouselState.GetCurrentStateData();
            carouselState.RegisterViewStateChange(new ViewStateChangeData(stateData, stateData, null) { UIUpdateMethod = UIUpdateAction.Recreate });
        }

        /// <summary>
        /// Slot placeholders for the current state, in the order the behavior returns them.
        /// </summary>
        internal List<CarouselItemPlaceholder> GetCurrentPathState()
        {
            return carouselState.StateBehavior.GetPathStateForData(carouselState.GetCurrentStateData()).ToList();
        }

        /// <summary>
        /// Delegates to the behavior using the current state data; the same holds for
        /// GetLastVisibleItemIndex.
        /// </summary>
        internal int GetFirstVisibleItemIndex()
        {
            return carouselState.StateBehavior.GetFirstVisibleItemIndex(carouselState.GetCurrentStateData());
        }

        internal int GetLastVisibleItemIndex()
        {
            return carouselState.StateBehavior.GetLastVisibleItemIndex(carouselState.GetCurrentStateData());
        }

        #endregion

        #region Overrides

        /// <summary>
        /// The base panel paints its background first, then the path is drawn on top only when
        /// IsPathVisible is set.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if (!IsPathVisible)
            {
                return;
            }
            DrawPath(dc);
        }

        /// <summary>
        /// The state is refreshed before the base handler runs when the panel becomes an items
        /// host, so it reads the generator-backed source.
        /// </summary>
        protected override void OnIsItemsHostChanged(bool oldIsItemsHost, bool newIsItemsHost)
        {
            if (newIsItemsHost)
            {
                carouselState.Update();
            }
            base.OnIsItemsHostChanged(oldIsItemsHost, newIsItemsHost);
        }

        /// <summary>
        /// An observable collection lets the panel turn direct Children edits into state changes
        /// through OnChildrenCollectionChanged.
        /// </summary>
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            var collection = new ObservableUIElementCollection(this, logicalParent);
            collection.CollectionChanged += OnChildrenCollectionChanged;
            return collection;
        }

        /// <summary>
        /// The generator position is mapped to an item index; when the position does not map (-1),
        /// its raw Index is used instead. The change and the current item count are then turned
        /// into a state change by the behavior.
        /// </summary>
        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            int index = ItemContainerGenerator.IndexFromGeneratorPosition(args.Position);
            int itemCount = carouselState.SourceCollectionInfo.ItemCount;
            if (index == -1)
            {
                index = args.Position.Index;
            }
            carouselState.RegisterViewStateChange(carouselState.StateBehavior.GetStateChangeForItemsSourceChange(carouselState.GetCurrentStateData(), new SourceCollectionChangeInfo(args.Action, index, args.ItemCount, itemCount)));
        }

        /// <summary>
        /// Order matters: the path must exist and be fitted to the size before UpdateCarouselState
        /// reads control points. Children are measured with unlimited space so they take their
        /// desired size. Scroll data is refreshed, and the scheduled animation is prepared last so
        /// it sees the items realized in this pass. The returned size is the constraint with
        /// infinities replaced by 400.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Short-circuits layout passes triggered by child removal while items are being
            // recreated.
            if (isRecreatingItems)
            {
                return new Size(ActualWidth, ActualHeight);
            }
            availableSize = RestrictInfiniteSize(availableSize);
            EnsurePath();
            AnimationPath.UpdatePathTransform(availableSize, PathPadding);
            UpdateCarouselState();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            UpdateScrollData();
            RunScheduledAnimation();
            return availableSize;
        }

        /// <summary>
        /// Each visible child is arranged at the origin with its desired size; its place on the
        /// path comes from the render transform set by RecalculatePosition. As items host every
        /// child is a realized visible item; otherwise children outside visibleItems are collapsed
        /// to zero size and marked off the path.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (isRecreatingItems)
            {
                return new Size(ActualWidth, ActualHeight);
            }
            EnsurePath();
            double childHeightStartPoint = 0;
            if (IsItemsHost)
            {
                foreach (UIElement child in InternalChildren)
                {
                    childHeightStartPoint = ArrangeVisibleChild(childHeightStartPoint, child);
                    RecalculatePosition(child);
                }
            }
            else
            {
                for (int i = 0; i < InternalChildren.Count; i++)
                {
                    UIElement child = InternalChildren[i];
                    if (visibleItems.ContainsVisibleItem(child))
                    {
                        childHeightStartPoint = ArrangeVisibleChild(childHeightStartPoint, child);
                        RecalculatePosition(child);
                    }
                    else
                    {
                        ArrangeInvisibleChild(child);
                    }
                }
            }
            // The base Panel arrange returns finalSize unchanged.
            return base.ArrangeOverride(finalSize);
        }

        /// <summary>
        /// Overridable hook that raises TopContainerChanged; derived classes can add behavior
        /// before or after calling the base.
        /// </summary>
        protected virtual void OnTopContainerChanged(UIElement oldValue, UIElement newValue)
        {
            RaiseEvent(new RoutedEventArgs(TopContainerChangedEvent));
        }

        /// <summary>
        /// Overridable hook that raises IsAnimatingChanged.
        /// </summary>
        protected virtual void OnIsAnimatingChanged(bool oldValue, bool newValue)
        {
            RaiseEvent(new RoutedEventArgs(IsAnimatingChangedEvent));
        }

        /// <summary>
        /// The path is ensured first because the offset is measured from the animation path's top
        /// control point.
        /// </summary>
        protected override void BringIndexIntoView(int index)
        {
            EnsurePath();
            if (index < 0)
            {
                return;
            }
            MoveBy(GetMovementOffsetFromTopElement(index));
        }

        #endregion

        #region Dependency properties implementations

        /// <summary>
        /// Builds a fresh state with the chosen behavior, then registers a Reset change carrying
        /// the current item count so the new behavior rebuilds its slots from the whole source.
        /// </summary>
        private static void OnIsContinuousChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = d as RadCarouselPanel;
            if ((bool)e.NewValue)
            {
                carouselPanel.InitializeCarouselState(new ContinuousPathStateBehavior());
            }
            else
            {
                carouselPanel.InitializeCarouselState(new DefaultPathStateBehavior());
            }
            var changeInfo = new SourceCollectionChangeInfo(NotifyCollectionChangedAction.Reset, -1, -1, carouselPanel.carouselState.SourceCollectionInfo.ItemCount);
            var updateData = carouselPanel.carouselState.StateBehavior.GetStateChangeForItemsSourceChange(carouselPanel.carouselState.GetCurrentStateData(), changeInfo);
            carouselPanel.carouselState.RegisterViewStateChange(updateData);
        }

        /// <summary>
        /// Paths are equal when both geometries produce the same string; a null Data on either side
        /// counts as different.
        /// </summary>
        private static bool ComparePaths(Path path1, Path path2)
        {
            return path1.Data != null && path2.Data != null &&
                   path1.Data.ToString() == path2.Data.ToString();
        }

        /// <summary>
        /// Pushes the new value into the current behavior; a later behavior gets it from
        /// InitializeCarouselState.
        /// </summary>
        private static void OnAutoLoadItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = d as RadCarouselPanel;
            carouselPanel.carouselState.StateBehavior.AutoLoadItems = (bool)e.NewValue;
        }

        /// <summary>
        /// Replaces only infinite dimensions; for example, (infinity, 300) becomes (400, 300).
        /// </summary>
        private static Size RestrictInfiniteSize(Size originalSize)
        {
            if (originalSize.Height == Double.PositiveInfinity)
            {
                originalSize.Height = DefaultHeight;
            }
            if (originalSize.Width == Double.PositiveInfinity)
            {
                originalSize.Width = DefaultWidth;
            }
            return originalSize;
        }

        /// <summary>
        /// Arranges the child at the origin and returns the running sum of desired heights.
        /// </summary>
        private static double ArrangeVisibleChild(double childHeightStartPoint, UIElement child)
        {
            child.Arrange(new Rect(new Point(0, 0), child.DesiredSize));
            childHeightStartPoint += child.DesiredSize.Height;
            return childHeightStartPoint;
        }

        /// <summary>
        /// Zero size plus fraction -1 keeps the child out of effects and far from the top fraction;
        /// from 0.5 the distance is 1.5.
        /// </summary>
        private static void ArrangeInvisibleChild(UIElement child)
        {
            child.Arrange(new Rect(0, 0, 0, 0));
            SetPathFraction(child, -1);
        }

        /// <summary>
        /// Values below 1, such as 0 or -3, become 1.
        /// </summary>
        private static object CoerceItemsPerPage(DependencyObject d, object value)
        {
            var coercedValue = (int)value;
            return coercedValue < 1 ? 1 : coercedValue;
        }

        /// <summary>
        /// Animations prepared for the old control points are ended or dropped first. The path is
        /// rebuilt without throwing, because RenderedPath may not exist yet before the first
        /// layout, and then the behavior computes the state change for the new page size.
        /// </summary>
        private static void OnItemsPerPageChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = sender as RadCarouselPanel;

            if (carouselPanel.IsAnimatingOrAboutToAnimate())
            {
                carouselPanel.FinishRunningAndStopPendingAnimations();
            }

            carouselPanel.CreateNewAnimationPath(false);
            var updateData = carouselPanel.carouselState.StateBehavior.GetStateChangeForItemsPerPageChange(carouselPanel.carouselState.GetCurrentStateData(), carouselPanel.ItemsPerPage);
            carouselPanel.carouselState.RegisterViewStateChange(updateData);
        }

        

        /// <summary>
        /// A running animation was computed on the old geometry, so it is snapped to its end when
        /// the rendered path changes.
        /// </summary>
        private static void OnRenderedPathChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = sender as RadCarouselPanel;
            if (carouselPanel.runningAnimation == null)
            {
                return;
            }
            carouselPanel.FinishRunningAnimation();
        }

        /// <summary>
        /// Built from path markup through PathFigureCollectionConverter; Stretch.Fill scales the
        /// figure to the space it is given.
        /// </summary>
        private static Path CreateDefaultPath()
        {
            var path = new Path();
            var figureCollectionConverter = new PathFigureCollectionConverter();
            object figureCollection =
                figureCollectionConverter.ConvertFromString(
                    "M639,-115.5 C702,-106.5 666.49972,-35 491.49972,-35 300.4994,-35 293.49973,-116 343.50004,-116");
            var pathGeometry = new PathGeometry();
            path.Stretch = Stretch.Fill;
            var converter = new BrushConverter();
            path.Stroke = (Brush)converter.ConvertFromString("#FF0998f8");
            path.StrokeThickness = 2;
            pathGeometry.Figures = (PathFigureCollection)figureCollection;
            path.Data = pathGeometry;
            path.Height = 70;
            return path;
        }

        /// <summary>
        /// Looks up the stops on either side of the item's fraction. Before the first stop the next
        /// stop's value is used, past the last stop the previous stop's value is used, and between
        /// two stops the value is interpolated from both.
        /// </summary>
        private static double GetCurrentEffectValue(UIElement item, PathStopCollection effectCollection)
        {
            var itemPathFraction = GetPathFraction(item);
            PathStop previousStop;
            PathStop nextStop;
            effectCollection.FindNearestPoints(itemPathFraction, out previousStop, out nextStop);
            // current point below effect
            if (previousStop == null)
            {
                return nextStop.Value;
            }
            // current point above effect
            if (nextStop == null)
            {
                return previousStop.Value;
            }
            return itemPathFraction.Interpolate(previousStop, nextStop);
        }

        /// <summary>
        /// Any effect toggle reapplies opacity, scale, skew and Z-order to all children.
        /// </summary>
        private static void EffectsIsEnabledPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((RadCarouselPanel)sender).UpdateVisualization();
        }

        /// <summary>
        /// A new stop collection takes effect at once; the Internal* getters notice the change by
        /// reference.
        /// </summary>
        private static void StopCollectionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = sender as RadCarouselPanel;
            carouselPanel.UpdateVisualization();
        }

        /// <summary>
        /// Clamps into [0, 1]; for example, 1.3 becomes 1 and -0.2 becomes 0.
        /// </summary>
        private static object TopItemPathFractionPropertyChanging(DependencyObject sender, object value)
        {
            double coercedFraction = (double)value;
            if (coercedFraction < 0)
            {
                return 0d;
            }

            if (coercedFraction > 1)
            {
                return 1d;
            }
            return coercedFraction;
        }

        /// <summary>
        /// Before the first EnsurePath there is no animation path; CreateNewAnimationPath applies
        /// TopItemPathFraction itself when it builds one.
        /// </summary>
        private static void TopItemPathFractionPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = sender as RadCarouselPanel;
            if (carouselPanel == null || carouselPanel.animationPath == null)
            {
                return;
            }
            carouselPanel.animationPath.SetTopElementControlPoint(new ControlPoint((double)e.NewValue));
            carouselPanel.UpdateZIndexOnChildren();
        }

        /// <summary>
        /// Only a change to true raises the event, carrying the remembered item as source.
        /// </summary>
        private static void IsSelectedTopItemPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel= (RadCarouselPanel) sender;
            if (!(bool)e.NewValue)
            {
                return;
            }
            carouselPanel.RaiseEvent(new RoutedEventArgs(SelectedIsTopItemEvent, carouselPanel.BringIntoViewItem));
        }

        /// <summary>
        /// Forwards to the overridable instance hook.
        /// </summary>
        private static void OnTopContainerChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = o as RadCarouselPanel;
            if (carouselPanel == null)
            {
                return;
            }
            carouselPanel.OnTopContainerChanged((UIElement)e.OldValue, (UIElement)e.NewValue);
        }

        /// <summary>
        /// Applies the new duration to every animation stage, so a movement already in flight picks
        /// up the new timing.
        /// </summary>
        private static void OnItemsMovementAnimationDurationChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = sender as RadCarouselPanel;
            var newDuration = (TimeSpan)e.NewValue;

            if (carouselPanel.pendingAnimation != null)
            {
                carouselPanel.pendingAnimation.Duration = newDuration;
            }
            if (carouselPanel.scheduledAnimation != null)
            {
                carouselPanel.scheduledAnimation.Duration = newDuration;
            }
            if (carouselPanel.runningAnimation == null)
            {
                return;
            }
            carouselPanel.runningAnimation.Duration = newDuration;
        }

        /// <summary>
        /// Forwards to the overridable instance hook.
        /// </summary>
        private static void OnIsAnimatingChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            var carouselPanel = o as RadCarouselPanel;
            if (carouselPanel == null)
            {
                return;
            }
            carouselPanel.OnIsAnimatingChanged((bool)e.OldValue, (bool)e.NewValue);
        }

        /// <summary>
        /// Same as the overload below but with a DefaultPathStateBehavior; this one is used by the
        /// constructor.
        /// </summary>
        private void InitializeCarouselState()
        {
            if (carouselState != null)
            {
                carouselState.StateChanged -= CarouselState_StateChanged;
            }
            collectionInfoProvider = new DefaultSourceCollectionInfo(this);
            carouselState = new CarouselState(this, collectionInfoProvider, new DefaultPathStateBehavior());
            carouselState.StateChanged += CarouselState_StateChanged;
            carouselState.StateBehavior.AutoLoadItems = AutoLoadItems;
        }

        /// <summary>
        /// The old state's handler is detached so it can no longer invalidate this panel. A new
        /// collection info provider is created with the new state, and AutoLoadItems is copied
        /// because the behavior instance is new.
        /// </summary>
        private void InitializeCarouselState(PathStateBehavior behavior)
        {
            if (carouselState != null)
            {
                carouselState.StateChanged -= CarouselState_StateChanged;
            }
            collectionInfoProvider = new DefaultSourceCollectionInfo(this);
            carouselState = new CarouselState(this, collectionInfoProvider, behavior);
            carouselState.StateChanged += CarouselState_StateChanged;
            carouselState.StateBehavior.AutoLoadItems = AutoLoadItems;
        }

        /// <summary>
        /// Binds the scheduled animation to the current animation path so it can compute item
        /// positions on it.
        /// </summary>
        private void InitializeScheduledAnimation()
        {
            if (scheduledAnimation == null)
            {
                return;
            }
            scheduledAnimation.Initialize(animationPath);
        }

        /// <summary>
        /// Attaches visual elements to placeholders that do not have one yet: through the generator
        /// as items host, otherwise from Children.
        /// </summary>
        private void UpdateVisibleItems()
        {
            foreach (var item in visibleItems.GetAllUnInitializedItems())
            {
                if (IsItemsHost)
                {
                    InitializeVirtualizedItem(item);
                }
                else
                {
                    InitializeNonVirtualizedItem(item);
                }
            }
        }

        /// <summary>
        /// StartAt with allowStartAtRealizedItem true returns an existing container when one
        /// exists. Only newly realized containers are appended to InternalChildren and prepared, so
        /// InternalChildren order does not follow item order and stacking relies on Z-index.
        /// </summary>
        private void InitializeVirtualizedItem(CarouselItemPlaceholder item)
        {
            var itemGenerator = ItemContainerGenerator;
            GeneratorPosition itemGeneratorPosition = itemGenerator.GeneratorPositionFromIndex(item.ItemIndex);

            using (itemGenerator.StartAt(itemGeneratorPosition, GeneratorDirection.Forward, true))
            {
                bool isNewlyRealized;
                item.VisualElement = itemGenerator.GenerateNext(out isNewlyRealized) as UIElement;
                if (!isNewlyRealized)
                {
                    return;
                }
                // The container is inserted before PrepareItemContainer so it already has its
                // visual parent when prepared.
                InsertInternalChild(InternalChildren.Count, item.VisualElement);
                itemGenerator.PrepareItemContainer(item.VisualElement);
            }
        }

        /// <summary>
        /// The item index maps directly into Children; an out-of-range index leaves VisualElement
        /// null, and InitializePathFractionsForAllItems skips such items.
        /// </summary>
        private void InitializeNonVirtualizedItem(CarouselItemPlaceholder item)
        {
            if (item.ItemIndex >= InternalChildren.Count)
            {
                return;
            }
            item.VisualElement = InternalChildren[item.ItemIndex];
        }

        /// <summary>
        /// Any state change ends animation work and requests a full measure and arrange so
        /// UpdateCarouselState applies it.
        /// </summary>
        private void CarouselState_StateChanged(object sender, EventArgs e)
        {
            FinishRunningAndStopPendingAnimations();
            Invalidate(false);
        }

        /// <summary>
        /// handledEventsToo is true so clicks already handled by the items still reach
        /// SelectedItemChanged; the Loaded state change lets the behavior set up the initial view.
        /// </summary>
        private void OnCarouselPanelLoaded(object sender, RoutedEventArgs e)
        {
            AddHandler(MouseDownEvent, new RoutedEventHandler(SelectedItemChanged), true);
            carouselState.RegisterViewStateChange(carouselState.StateBehavior.GetStateChangeForLoaded(carouselState.GetCurrentStateData()));
        }

        /// <summary>
        /// A new delegate for the same target and method compares equal, so this removes the
        /// handler added in Loaded.
        /// </summary>
        private void OnCarouselPanelUnloaded(object sender, RoutedEventArgs e)
        {
            RemoveHandler(MouseDownEvent, new RoutedEventHandler(SelectedItemChanged));
        }

        #endregion

        #region IScrollInfo implementation

        /// <summary>
        /// Asks the state to recompute scroll data and reports to the ScrollViewer only if
        /// something changed.
        /// </summary>
        private void UpdateScrollData()
        {
            var scrollDataChanges = carouselState.UpdateScrollDataAndGetChanges();
            InvalidateScrollInfoIfNeeded(scrollDataChanges);
        }

        /// <summary>
        /// No owner or no change means there is nothing to refresh.
        /// </summary>
        private void InvalidateScrollInfoIfNeeded(ScrollDataChanges changes)
        {
           if (changes == ScrollDataChanges.None || ScrollOwner == null)
            {
                return;
            }
            ScrollOwner.InvalidateScrollInfo();
        }
        #endregion

        #region Panel implementation
        /// <summary>
        /// Items marked for pruning when the last animation ended are removed first. A single
        /// Default change keeps the realized items, adds new placeholders and schedules its
        /// animation before realizing items; if an animation was scheduled, positions are left to
        /// it. A single change with another action, such as Recreate, clears everything, rebuilds,
        /// places the items, then schedules. Several changes rebuild without animation. No change
        /// only refreshes placeholders and fractions.
        /// </summary>
        private void UpdateCarouselState()
        {
            CleanUpItems();
            var viewStateUpdates = carouselState.UpdateStateAndGetChanges();
            int changesCount = viewStateUpdates.Count();

            if (changesCount == 1)
            {
                var viewStateUpdate = viewStateUpdates.FirstOrDefault();
                if (viewStateUpdate.UIUpdateMethod == UIUpdateAction.Default)
                {
                    InitializeVisibleItemsFromCurrentState();
                    ScheduleAnimationOnStateUpdate(viewStateUpdate);
                    InitializeScheduledAnimation();
                    UpdateVisibleItems();
                    if(scheduledAnimation != null)
                    {
                        return;
                    }
                    InitializePathFractionsForAllItems();
                }
                else
                {
                    ClearItemsOnStateUpdate();
                    InitializeVisibleItemsFromCurrentState();
                    UpdateVisibleItems();
                    InitializePathFractionsForAllItems();
                    ScheduleAnimationOnStateUpdate(viewStateUpdate);
                    InitializeScheduledAnimation();
                }
            }
            else if (changesCount > 1)
            {
                ClearItemsOnStateUpdate();
                InitializeVisibleItemsFromCurrentState();
                UpdateVisibleItems();
                InitializePathFractionsForAllItems();
            }
            else
            {
                InitializeVisibleItemsFromCurrentState();
                InitializePathFractionsForAllItems();
            }
        }

        /// <summary>
        /// Each item's slot is found by IndexOf with a fresh placeholder carrying only its
        /// ItemIndex, and slots are counted from the end of the list. With five slots, list index 0
        /// maps to control point 4 and index 4 to control point 0. An item not found gives IndexOf
        /// -1, which yields 5, fails the bound check, and the item is skipped.
        /// </summary>
        private void InitializePathFractionsForAllItems()
        {
            var fullPathData = carouselState.StateBehavior.GetPathStateForData(carouselState.GetCurrentStateData()).ToList();
            foreach (var visibleItem in visibleItems.GetAllVisibleItems())
            {
                var placeholderToLookFor = new CarouselItemPlaceholder(){ItemIndex = visibleItem.ItemIndex};
                int controlPointIndex = fullPathData.Count - fullPathData.IndexOf(placeholderToLookFor) - 1;

                if (controlPointIndex < 0 || visibleItem.VisualElement == null || controlPointIndex >= fullPathData.Count)
                {
                    continue;
                }
                ControlPoint controlPointPosition = animationPath.GetVisibleControlPoint(controlPointIndex);
                SetPathFraction(visibleItem.VisualElement, controlPointPosition.PathFraction);

            }
        }

        /// <summary>
        /// Merges the placeholders for the current state into the visible set.
        /// </summary>
        private void InitializeVisibleItemsFromCurrentState()
        {
            visibleItems.AddVisibleItems(carouselState.StateBehavior.GetPathStateForData(carouselState.GetCurrentStateData()).ToList());
        }

        /// <summary>
        /// The recreating flag brackets the removal so layout passes it triggers return early.
        /// </summary>
        private void ClearItemsOnStateUpdate()
        {
            isRecreatingItems = true;
            CleanAllItems();
            visibleItems.Clear();
            isRecreatingItems = false;
        }

        /// <summary>
        /// Ends the running animation before scheduling, so at most one animation drives the items.
        /// </summary>
        private void StartNewAnimation(PathAnimation animation)
        {
            FinishRunningAnimation();
            ScheduleNewAnimation(animation);
        }

        /// <summary>
        /// Only a running animation can be reversed; without one the new animation is scheduled.
        /// </summary>
        private bool ShouldReverseCurrentAnimation(PathAnimation animation)
        {
            return runningAnimation !=null && runningAnimation.IsOpposite(animation);
        }

        /// <summary>
        /// Keeps at most one scheduled animation; a later one arriving before the next measure is
        /// dropped, as is any animation before the panel is initialized. Invalidate(false) makes
        /// sure a measure pass runs RunScheduledAnimation.
        /// </summary>
        private void ScheduleNewAnimation(PathAnimation animation)
        {
            if (scheduledAnimation != null || !this.IsInitialized)
            {
                return;
            }
            scheduledAnimation = animation;
            Invalidate(false);
        }

        /// <summary>
        /// Copies duration and offset into the animation and prepares the visible items. The
        /// rendering handler is hooked only when nothing is running, because a running animation
        /// already has it attached. The animation starts on the next frame as pending.
        /// </summary>
        private void RunScheduledAnimation()
        {
            if (scheduledAnimation == null)
            {
                return;
            }
            PrepareAnimation(scheduledAnimation);
            if (runningAnimation == null)
            {
                CompositionTarget.Rendering += CompositionTargetRendering;
            }
            pendingAnimation = scheduledAnimation;
            scheduledAnimation = null;
        }

        /// <summary>
        /// Copies the current path offset into the running animation before each frame update.
        /// </summary>
        private void UpdateAnimationOffset()
        {
            if (runningAnimation == null)
            {
                return;
            }
            runningAnimation.Offset = pathOffset;
        }

        #endregion

        #region Path and path management

        /// <summary>
        /// Internal wrapper over renderedPathProperty.
        /// </summary>
        internal Path RenderedPath { get { return (Path)GetValue(renderedPathProperty); } set { SetValue(renderedPathProperty, value); } }
        internal CarouselPath AnimationPath { get { return animationPath; } }
        /// <summary>
        /// The pen copies the stroke settings of RenderedPath, but the geometry comes from
        /// AnimationPath, so the drawn line follows the fitted path rather than the raw path data.
        /// </summary>
        private void DrawPath(DrawingContext dc)
        {
            if (dc == null || RenderedPath == null || AnimationPath == null)
            {
                return;
            }
            dc.DrawGeometry(RenderedPath.Fill,
                            new Pen
                                {
                                    Brush = RenderedPath.Stroke,
                                    DashCap = RenderedPath.StrokeDashCap,
                                    EndLineCap = RenderedPath.StrokeEndLineCap,
                                    LineJoin = RenderedPath.StrokeLineJoin,
                                    MiterLimit = RenderedPath.StrokeMiterLimit,
                                    StartLineCap = RenderedPath.StrokeStartLineCap,
                                    Thickness = RenderedPath.StrokeThickness
                                }, AnimationPath.Geometry);
        }

        /// <summary>
        /// Without a user path, the default path is adopted once. With one, it is adopted when
        /// nothing is rendered or its geometry string differs. The animation path is then created
        /// if missing, and rebuilt if its slot count no longer matches ItemsPerPage.
        /// </summary>
        private void EnsurePath()
        {
            if (Path == null)
            {
                if (RenderedPath == null)
                {
                    SetRenderedPath(defaultPath);
                }
            }
            else if (RenderedPath == null)
            {
                SetRenderedPath(Path);
            }
            else if (!ComparePaths(Path, RenderedPath))
            {
                SetRenderedPath(Path);
            }

            if (animationPath == null)
            {
                CreateNewAnimationPath(true);
            }
            if (animationPath.ItemsOnPath != ItemsPerPage)
            {
                animationPath = new CarouselPath(RenderedPath, ItemsPerPage);
                animationPath.SetTopElementControlPoint(new ControlPoint(TopItemPathFraction));
            }
        }

        /// <summary>
        /// Setting RenderedPath can snap a running animation through OnRenderedPathChanged before
        /// the new animation path is built.
        /// </summary>
        private void SetRenderedPath(Path renderedPath)
        {
            RenderedPath = renderedPath;
            CreateNewAnimationPath(true);
        }

        /// <summary>
        /// Builds the animation path from RenderedPath and places the top control point. Without a
        /// rendered path it throws only when asked to; layout callers pass true, the ItemsPerPage
        /// handler passes false.
        /// </summary>
        private void CreateNewAnimationPath(bool throwExceptionOnFailure)
        {
            if (RenderedPath != null)
            {
                animationPath = new CarouselPath(RenderedPath, ItemsPerPage);
                animationPath.SetTopElementControlPoint(new ControlPoint(TopItemPathFraction));
                return;
            }

            if (throwExceptionOnFailure)
            {
                throw new InvalidOperationException("Animation path cannot be created.");
            }

            // ignore path creation - wait for more data from outside world
        }

        #endregion

        #region Animations

        /// <summary>
        /// The cache is replaced when the public collection is a different instance, and otherwise
        /// falls back to the default opacity stops; the three properties below follow the same
        /// rule.
        /// </summary>
        internal PathStopCollection InternalOpacityStops
        {
            get
            {
                if (ShouldResetInternalStopCollection(internalOpacityStops, OpacityStops))
                {
                    internalOpacityStops = null;
                }
                if (internalOpacityStops == null)
                {
                    internalOpacityStops = OpacityStops ?? DefaultStopCollections.GetOpacityStops();
                }
                return internalOpacityStops;
            }
        }

        internal PathStopCollection InternalScaleStops
        {
            get
            {
                if (ShouldResetInternalStopCollection(internalScaleStops, ScaleStops))
                {
                    internalScaleStops = null;
                }

                if (internalScaleStops == null)
                {
                    internalScaleStops = ScaleStops ?? DefaultStopCollections.GetScaleStops();
                }
                return internalScaleStops;
            }
        }

        internal PathStopCollection InternalSkewAngleXStops
        {
            get
            {
                if (ShouldResetInternalStopCollection(internalSkewAngleXStops, SkewAngleXStops))
                {
                    internalSkewAngleXStops = null;
                }

                if (internalSkewAngleXStops == null)
                {
                    internalSkewAngleXStops = SkewAngleXStops ?? DefaultStopCollections.GetSkewAngleXStops();
                }
                return internalSkewAngleXStops;
            }
        }

        internal PathStopCollection InternalSkewAngleYStops
        {
            get
            {
                if (ShouldResetInternalStopCollection(internalSkewAngleYStops, SkewAngleYStops))
                {
                    internalSkewAngleYStops = null;
                }

                if (internalSkewAngleYStops == null)
                {
                    internalSkewAngleYStops = SkewAngleYStops ?? DefaultStopCollections.GetSkewAngleYStops();
                }
                return internalSkewAngleYStops;
            }
        }

        /// <summary>
        /// A reset is needed only when both collections exist and differ by reference.
        /// </summary>
        internal static bool ShouldResetInternalStopCollection(PathStopCollection internalStops, PathStopCollection publicStops)
        {
            return (internalStops != null && publicStops != null && internalStops != publicStops);
        }

        /// <summary>
        /// Hidden keeps the element's layout space, unlike Collapsed.
        /// </summary>
        internal static Visibility ConvertBoolToVisibility(bool value)
        {
            return value ? Visibility.Visible : Visibility.Hidden;
        }

        /// <summary>
        /// Only an ItemMovementAnimation can be reversed; for any other running animation the call
        /// does nothing.
        /// </summary>
        private void ReverseCurrentAnimation()
        {
            var animation = runningAnimation as ItemMovementAnimation;
            if (animation == null)
            {
                return;
            }
            animation.Reverse();
        }

        /// <summary>
        /// The current duration and offset are copied in before the animation captures the visible
        /// items.
        /// </summary>
        private void PrepareAnimation(PathAnimation animation)
        {
            animation.Duration = ItemsMovementAnimationDuration;
            animation.Offset = pathOffset;
            animation.PrepareItemsForAnimation(visibleItems.GetAllVisibleItems());
        }

        /// <summary>
        /// Applies the final effects, unhooks the frame handler, ends the animation and marks the
        /// visible items for pruning at the next UpdateCarouselState. Then the bring-into-view item
        /// is checked, IsAnimating is cleared and a measure is requested so pruning and pending
        /// state updates run.
        /// </summary>
        private void FinishRunningAnimation()
        {
            if (runningAnimation == null)
            {
                return;
            }
            UpdateVisualization();
            CompositionTarget.Rendering -= CompositionTargetRendering;
            runningAnimation.EndAnimation();
            visibleItems.MarkItemsForPruning();
            runningAnimation = null;
            HandleBringIntoViewItem();
            SetValue(isAnimatingPropertyKey, false);
            Invalidate(false);
        }

        /// <summary>
        /// Uses exact equality between the item's fraction and the top control point fraction, so
        /// the item counts as arrived only when it sits exactly in the top slot.
        /// </summary>
        private void HandleBringIntoViewItem()
        {
            if (BringIntoViewItem == null || !Children.Contains(BringIntoViewItem) || GetPathFraction(BringIntoViewItem) != animationPath.TopElementControlPointPathFraction)
            {
                return;
            }
            IsSelectedTopItem = true;
        }

        /// <summary>
        /// As items host the container is looked up by index and may be null if not realized;
        /// otherwise the index goes straight into Children.
        /// </summary>
        private UIElement GetItemByIndex(int index)
        {
            if (IsItemsHost)
            {
                return (ItemContainerGenerator as ItemContainerGenerator).ContainerFromIndex(index) as UIElement;
            }
            return Children[index];
        }

        /// <summary>
        /// Drops queued animations without touching the running one.
        /// </summary>
        private void StopPendingAnimations()
        {
            scheduledAnimation = null;
            pendingAnimation = null;
        }

        #endregion

        #region Items and item management

        /// <summary>
        /// Same lookup as GetItemByIndex, but using InternalChildren when the panel is not an items
        /// host.
        /// </summary>
        internal UIElement GetChild(int itemIndex)
        {
            if (IsItemsHost)
            {
                var itemGenerator = ItemContainerGenerator as ItemContainerGenerator;
                return itemGenerator.ContainerFromIndex(itemIndex) as UIElement;
            }
            return InternalChildren[itemIndex];
        }

        /// <summary>
        /// Only meaningful as items host; otherwise returns null.
        /// </summary>
        internal UIElement GetChild(object dataItem)
        {
            if (IsItemsHost)
            {
                var itemGenerator = ItemContainerGenerator as ItemContainerGenerator;
                return itemGenerator.ContainerFromItem(dataItem)as UIElement;
            }
            return null;
        }

        private void CleanUpItems()
        {
            PruneVisibleRange();
        }

        /// <summary>
        /// Only containers still in InternalChildren are removed. The generator entry is removed by
        /// the item's index, and the visual child by its own position in InternalChildren, which
        /// can differ because containers are appended.
        /// </summary>
        private void RemoveGeneratedItem(CarouselItemPlaceholder itemToRemove)
        {
            if (!IsItemsHost)
            {
                return;
            }
            IItemContainerGenerator itemContainerGenerator = ItemContainerGenerator;
            UIElement visualChild = itemToRemove.VisualElement;
            if (!InternalChildren.Contains(visualChild))
            {
                return;
            }

            var itemGeneratorPosition = itemContainerGenerator.GeneratorPositionFromIndex(itemToRemove.ItemIndex);
            itemContainerGenerator.Remove(itemGeneratorPosition, 1);
            RemoveInternalChildRange(InternalChildren.IndexOf(visualChild), 1);
        }

        /// <summary>
        /// Removes every item marked for pruning, then clears the marks.
        /// </summary>
        private void PruneVisibleRange()
        {
            foreach (var item in visibleItems.GetItemsForPruning())
            {
                RemoveVisibleItem(item);
            }
            visibleItems.ClearItemsForPruning();
        }

        /// <summary>
        /// As items host the generated container is released as well; in both modes the placeholder
        /// leaves the visible set.
        /// </summary>
        private void RemoveVisibleItem(CarouselItemPlaceholder item)
        {
            if (IsItemsHost)
            {
                RemoveGeneratedItem(item);
            }
            visibleItems.RemoveVisibleItem(item);
        }

        /// <summary>
        /// As items host all containers and children are removed. Otherwise the Children belong to
        /// the user and are kept, only marked as off the path.
        /// </summary>
        private void CleanAllItems()
        {
            if (IsItemsHost)
            {
                ItemContainerGenerator.RemoveAll();
                while (InternalChildren.Count > 0)
                {
                    RemoveInternalChildRange(0, 1);
                }
            }
            else
            {
                for (int i = 0; i < InternalChildren.Count; i++)
                {
                    SetPathFraction(InternalChildren[i], -1);
                }
            }
            visibleItems.Clear();
        }

        /// <summary>
        /// Adds the path offset translation to the computed path transform and replaces the item's
        /// render transform.
        /// </summary>
        private void ApplyOffsetTransform(UIElement item, MatrixTransform transform)
        {
            Matrix matrix = transform.Matrix;
            matrix.Translate(pathOffset.X, pathOffset.Y);
            var offsetTransform = new MatrixTransform(matrix);
            item.RenderTransform = offsetTransform;
        }

        #endregion
        
        #region Rendering and recalculation

        /// <summary>
        /// True if any of the three animation stages is occupied.
        /// </summary>
        private bool IsAnimatingOrAboutToAnimate()
        {
            return runningAnimation != null || pendingAnimation != null || scheduledAnimation != null;
        }

        /// <summary>
        /// Queued animations are dropped first so nothing left over starts after the running one is
        /// ended.
        /// </summary>
        private void FinishRunningAndStopPendingAnimations()
        {
            StopPendingAnimations();
            FinishRunningAnimation();
        }

        /// <summary>
        /// Runs once per rendered frame. A pending animation is started first; if nothing is
        /// running the handler unhooks itself. Otherwise the animation advances, and once it
        /// reports Finished it is ended.
        /// </summary>
        private void CompositionTargetRendering(object sender, EventArgs e)
        {
            var renderArgs = (RenderingEventArgs)e;
            InitializeCompositingTargetRenderingAnimation(renderArgs);
            if (runningAnimation == null)
            {
                CompositionTarget.Rendering -= CompositionTargetRendering;
                return;
            }
            UpdateCompositingTargetRenderingAnimation(renderArgs);
            if (runningAnimation == null)
            {
                return;
            }
            if (runningAnimation.State != PathAnimationState.Finished)
            {
                return;
            }
            FinishRunningAnimation();
        }

        /// <summary>
        /// Promotes the pending animation to running with the frame's time as its start, sets
        /// IsAnimating, and clears IsSelectedTopItem so a later arrival can raise the event again.
        /// </summary>
        private void InitializeCompositingTargetRenderingAnimation(RenderingEventArgs renderArgs)
        {
            if (pendingAnimation != null)
            {
                runningAnimation = pendingAnimation;
                pendingAnimation = null;
                runningAnimation.BeginAnimation(renderArgs.RenderingTime);
                SetValue(isAnimatingPropertyKey, true);
                if (!IsSelectedTopItem)
                {
                    return;
                }
                IsSelectedTopItem = false;
            }
        }

        /// <summary>
        /// The offset is refreshed before the animation updates its items for the current time,
        /// then effects are reapplied from the new fractions.
        /// </summary>
        private void UpdateCompositingTargetRenderingAnimation(RenderingEventArgs renderArgs)
        {
            UpdateAnimationOffset();
            runningAnimation.Update(renderArgs.RenderingTime);
            UpdateVisualization();
        }

        /// <summary>
        /// While an animation runs, it owns the item transforms; otherwise the child is placed from
        /// its path fraction. Effects are reapplied in both cases.
        /// </summary>
        internal void RecalculatePosition(UIElement child)
        {
            if (runningAnimation == null)
            {
                var newTransform = PathAnimation.RecalculateItemPosition(child, animationPath);
                ApplyOffsetTransform(child, newTransform);
            }
            UpdateVisualization();
        }

        /// <summary>
        /// Does nothing while no visible items exist; otherwise updates Z-order, then effects for
        /// every child.
        /// </summary>
        private void UpdateVisualization()
        {
            if (!visibleItems.HasVisibleItems)
            {
                return;
            }
            UpdateZIndexOnChildren();
            foreach (UIElement child in InternalChildren)
            {
                UpdateVisualizationForItem(child);
            }
        }

        /// <summary>
        /// Only Add and Remove carry an index; other actions pass -1. The change is turned into a
        /// state change with the current item count.
        /// </summary>
        private void OnChildrenCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int index = -1;
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                index = e.NewStartingIndex;
            }
            if(e.Action == NotifyCollectionChangedAction.Remove)
            {
                index = e.OldStartingIndex;
            }
            carouselState.RegisterViewStateChange(carouselState.StateBehavior.GetStateChangeForItemsSourceChange(carouselState.GetCurrentStateData(), new SourceCollectionChangeInfo(e.Action, index, 0, carouselState.SourceCollectionInfo.ItemCount)));
        }

        /// <summary>
        /// Keeps only the translation of the current render transform, which was set by path
        /// placement or animation, and rebuilds it as scale, then skew X, then skew Y, then that
        /// translation, around the element's center.
        /// </summary>
        private void UpdateVisualizationForItem(UIElement item)
        {
            item.RenderTransformOrigin = new Point(0.5, 0.5);
            UpdateOpacity(item);
            SkewTransform skew;
            CalculateSkewAngleX(item, out skew);
            SkewTransform skewY;
            CalculateSkewAngleY(item, out skewY);
            ScaleTransform scale;
            CalculateScale(item, out scale);
            var translate = new TranslateTransform(item.RenderTransform.Value.OffsetX, item.RenderTransform.Value.OffsetY);

            var newRenderTransform = new MatrixTransform(scale.Value * skew.Value * skewY.Value * translate.Value);
            
            item.RenderTransform = newRenderTransform;
        }

        /// <summary>
        /// Without the effect enabled or without stops, an identity skew is used; otherwise the
        /// stop value becomes the X skew angle.
        /// </summary>
        private void CalculateSkewAngleX(UIElement item, out SkewTransform transform)
        {
            if (!IsSkewAngleXEnabled || InternalSkewAngleXStops == null || InternalSkewAngleXStops.InternalStopsCollection.Values.Count <= 0)
            {
                transform = new SkewTransform();
                return;
            }
            double skewY = GetCurrentEffectValue(item, InternalSkewAngleXStops);
            transform = new SkewTransform(skewY, 0);
        }

        /// <summary>
        /// Same as the X skew, with the stop value used as the Y angle.
        /// </summary>
        private void CalculateSkewAngleY(UIElement item, out SkewTransform transform)
        {
            if (!IsSkewAngleYEnabled || InternalSkewAngleYStops == null || InternalSkewAngleYStops.InternalStopsCollection.Values.Count <= 0)
            {
                transform = new SkewTransform();
                return;
            }
            double skewX = GetCurrentEffectValue(item, InternalSkewAngleYStops);
            transform = new SkewTransform(0, skewX);
        }

        /// <summary>
        /// A disabled effect or an empty stop collection restores full opacity.
        /// </summary>
        private void UpdateOpacity(UIElement item)
        {
            if (!IsOpacityEnabled || InternalOpacityStops == null || InternalOpacityStops.InternalStopsCollection.Values.Count <= 0)
            {
                item.Opacity = 1;
                return;
            }
            var newOpacity = GetCurrentEffectValue(item, InternalOpacityStops);
            item.Opacity = newOpacity;
        }

        /// <summary>
        /// A disabled effect or an empty stop collection gives an identity scale; otherwise the
        /// stop value scales both axes equally.
        /// </summary>
        private void CalculateScale(UIElement item, out ScaleTransform transform)
        {
            transform = new ScaleTransform(1, 1);
            if (!IsScalingEnabled || InternalScaleStops == null || InternalScaleStops.InternalStopsCollection.Values.Count <= 0)
            {
                transform = new ScaleTransform();
                return;
            }
            double newScale = GetCurrentEffectValue(item, InternalScaleStops);
            transform = new ScaleTransform(newScale, newScale);
        }

        #endregion

        #region ZIndex management

        /// <summary>
        /// The element nearest the top fraction gets the highest Z-index, the elements before it on
        /// the path come next in reverse order, then those after it. With fractions 0.1, 0.3, 0.5,
        /// 0.7, 0.9 and top 0.5, Z-indexes are 2, 3, 4, 1, 0. TopContainer is updated even when no
        /// container is found.
        /// </summary>
        private void UpdateZIndexOnChildren()
        {
            var container = FindClosestElementToPathFraction(TopItemPathFraction);

            SetValue(topContainerPropertyKey, container);
            var items = GetOrderedItems().ToList();
            if (container == null)
            {
                return;
            }
            int containerIndex = items.IndexOf(container);
            int startZIndex = items.Count - 1;

            for(int i=containerIndex; i >=0 ; i-- )
            {
                if (items[i] == null)
                {
                    continue;
                }
                SetZIndex(items[i], startZIndex);
                startZIndex--;
            }
            for(int i=containerIndex+1; i<items.Count;i++)
            {
                SetZIndex(items[i], startZIndex);
                startZIndex--;
            }
        }

        /// <summary>
        /// Visible items' elements sorted by path fraction, from the start of the path.
        /// </summary>
        private IEnumerable<UIElement> GetOrderedItems()
        {
            return visibleItems.GetAllVisibleItems().Select(ip => ip.VisualElement).OrderBy(child => GetPathFraction(child));
        }

        /// <summary>
        /// Scans all children; on ties the first child found wins, and off-path children at -1 lose
        /// to any child on the path near the point.
        /// </summary>
        internal UIElement FindClosestElementToPathFraction(double point)
        {
            double minimumDistance = double.PositiveInfinity;
            UIElement closestItem = null;
            foreach (UIElement child in InternalChildren)
            {
                var distance = Math.Abs(GetPathFraction(child) - point);
                if (distance >= minimumDistance)
                {
                    continue;
                }
                minimumDistance = distance;
                closestItem = child;
            }
            return closestItem;
        }

        #endregion

        #region Movement support

        /// <summary>
        /// Converts a data index into the displacement that brings it to the top slot.
        /// </summary>
        private int GetMovementOffsetFromTopElement(int dataItemIndex)
        {
            return CalculateOffset(dataItemIndex);
        }

        /// <summary>
        /// The top control point index minus one is passed as the target slot to the state's offset
        /// calculation.
        /// </summary>
        private int CalculateOffset(int dataItemIndex)
        {
            return carouselState.GetOffsetToItem(dataItemIndex, animationPath.TopElementControlPointIndex - 1);
        }

        /// <summary>
        /// Finds the clicked child of this panel, either the source itself or its nearest ancestor
        /// among Children, and ignores the click when none is found or GetUpdateData returns a
        /// value. CarouselItem containers and plain children are brought into view as selected;
        /// other containers are mapped back to their data item through the owning ItemsControl.
        /// </summary>
        private void SelectedItemChanged(object sender, RoutedEventArgs e)
        {
            var originalSource = e.OriginalSource as UIElement;
            if (originalSource == null)
            {
                return;
            }
            // The clicked child; a click that selected it has already moved it (RadCarousel's Selected handler).
            var container = Children.Contains(originalSource) ? originalSource : originalSource.GetParents().OfType<UIElement>().FirstOrDefault(Children.Contains);
            if (container == null || carouselState.GetUpdateData() != null)
            {
                return;
            }
            if (container is CarouselItem)
            {
                BringItemIntoView(container, true);
                return;
            }
            if (!IsItemsHost)
            {
                BringItemIntoView(container, true);
                return;
            }
            BringDataItemIntoView(ItemsControl.GetItemsOwner(this).ItemContainerGenerator.ItemFromContainer(container));
        }

        #endregion

        #region IScrollInfo helper methods

        /// <summary>
        /// Floors the requested offset and moves by its difference from the current viewport
        /// offset; for example, 7.8 with a current offset of 5 moves by 2, and 5.4 moves by 0 and
        /// does nothing.
        /// </summary>
        private void ScrollTrackMoveBy(double offset)
        {
            offset = HandleInfinityOffset(offset);
            int displacement = Convert.ToInt32(Math.Floor(offset) - carouselState.ViewportOffset);
            if (displacement == 0)
            {
                return;
            }
            MoveBy(displacement);
        }

        /// <summary>
        /// Positive infinity, used for scrolling to the end, becomes the extent; negative infinity
        /// becomes 0.
        /// </summary>
        private double HandleInfinityOffset(double offset)
        {
            if (offset == double.PositiveInfinity)
            {
                offset = ExtentWidth;
            }
            if (offset == double.NegativeInfinity)
            {
                offset = 0;
            }
            return offset;
        }

        #endregion
    }
}

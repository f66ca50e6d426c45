/*
 * Implements a vertical virtualizing list panel that is also its own scroll info provider. During
 * measure it finds the first visible item from the per-item height tree, then generates and
 * measures containers from there until the viewport plus one line is filled. Each measured height
 * is written back into the tree, and the tree's total is reported as the extent. Arrange places
 * each realized container at the summed height of the items before it, minus the vertical offset.
 * Containers that leave the cache window are recycled through the generator and collapsed, and
 * item changes keep the tree in step with the items. Scroll state lives in a nested ScrollData
 * object that the scrolling methods, measure and arrange all share, and the keyboard paging
 * helpers read the same tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using TORBELOR.Windows.Controls.Internal;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A virtualizing panel that stacks its items vertically and keeps the height of each item
    /// in an index tree, so that scrolling works with items of different heights.
    /// </summary>
    public class ListBoxPanel : VirtualizingPanel, IScrollInfo, IPanelKeyboardHelper
    {
        #region Private fields

        /// <summary>
        /// Step in device-independent pixels for one line of scrolling. It is also the default item
        /// height and the overshoot measure allows past the bottom of the viewport before it stops
        /// generating.
        /// </summary>
        private const double ScrollLineDelta = 24.0;

        /// <summary>
        /// Height assumed for items not yet measured: EnsureIndexTree uses it to build the tree,
        /// and item adds insert it for the new item. The default equals ScrollLineDelta, 24.
        /// </summary>
        public static readonly DependencyProperty ChildDefaultLengthProperty = DependencyProperty.Register(
            "ChildDefaultLength", typeof(double), typeof(ListBoxPanel), new PropertyMetadata(ScrollLineDelta));

        internal static readonly DependencyProperty IndexTreeProperty =
            DependencyProperty.RegisterAttached("IndexTree", typeof(IndexTree), typeof(ListBoxPanel));

        /// <summary>
        /// Set on each container after it is arranged and cleared when it leaves the cache window;
        /// GetRectangle returns Rect.Empty for any element without it.
        /// </summary>
        private static readonly DependencyProperty IsMeasureValidProperty = DependencyProperty.RegisterAttached(
            "IsMeasureValid", typeof(bool), typeof(ListBoxPanel), new PropertyMetadata(false));

        /// <summary>
        /// One height entry per item index. It is created lazily and dropped on a collection Reset,
        /// so it stays null until the first measured item or the first add.
        /// </summary>
        private IndexTree indexTree;

        private bool vspIsVirtualizing;

        private ItemsControl owner;

        /// <summary>
        /// Stays null until a scrolling member first needs it; the read-only getters below return
        /// zero or false while it is null.
        /// </summary>
        private ScrollData scrollData;

        /// <summary>
        /// Number of containers generated in the last measure pass; it also fixes the size of the
        /// cache window used by cleanup.
        /// </summary>
        private int visibleCount;

        /// <summary>
        /// First item index of the cache window; the window runs from here to CacheEnd inclusive.
        /// </summary>
        private int cacheStart;

        /// <summary>
        /// Set from the first viewport index on each measure, and shifted down when realized
        /// children before it are removed.
        /// </summary>
        private int firstVisibleChildIndex;

        /// <summary>
        /// Containers in logical item order. This can differ from InternalChildren, because
        /// recycled containers stay in the visual collection while collapsed.
        /// </summary>
        private List<UIElement> realizedChildren;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ListBoxPanel"/> class.
        /// </summary>
        public ListBoxPanel()
        {
            // Goes through the property setter, so realizedChildren is reset when the panel is not
            // yet an items host.
            this.IsVirtualizing = true;
        }

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether a scroller in the viewport can perform logical horizontal scrolling.
        /// </summary>
        [DefaultValue(false)]
        public bool CanHorizontallyScroll
        {
            get
            {
                // Reports false until a ScrollViewer or a setter has created the scroll data.
                if (this.scrollData == null)
                {
                    return false;
                }

                return this.scrollData.AllowHorizontal;
            }

            set
            {
                this.EnsureScrollData();
                if (this.scrollData.AllowHorizontal != value)
                {
                    this.scrollData.AllowHorizontal = value;

                    // The flag changes the width constraint that measure passes to the children,
                    // so a new measure is needed.
                    this.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a scroller in the viewport can perform logical vertical scrolling.
        /// </summary>
        [DefaultValue(false)]
        public bool CanVerticallyScroll
        {
            get
            {
                if (this.scrollData == null)
                {
                    return false;
                }

                return this.scrollData.AllowVertical;
            }

            set
            {
                this.EnsureScrollData();
                if (this.scrollData.AllowVertical != value)
                {
                    this.scrollData.AllowVertical = value;

                    // Measure reads scroll data on every pass, so changing a permission triggers a
                    // new pass.
                    this.InvalidateMeasure();
                }
            }
        }

        /// <summary>
        /// Gets a value that represents the width of the extent
        /// (could be not on the screen).
        /// </summary>
        public double ExtentWidth
        {
            get
            {
                if (this.scrollData == null)
                {
                    return 0.0;
                }

                return this.scrollData.Extent.Width;
            }
        }

        /// <summary>
        /// Gets a value that represents the height of the extent.
        /// </summary>
        public double ExtentHeight
        {
            get
            {
                if (this.scrollData == null)
                {
                    return 0.0;
                }

                return this.scrollData.Extent.Height;
            }
        }

        /// <summary>
        /// Gets a value that represents the width of the viewport.
        /// </summary>
        public double ViewportWidth
        {
            get
            {
                if (this.scrollData == null)
                {
                    return 0.0;
                }

                return this.scrollData.Viewport.Width;
            }
        }

        /// <summary>
        /// Gets a value that represents the height of the viewport.
        /// </summary>
        public double ViewportHeight
        {
            get
            {
                if (this.scrollData == null)
                {
                    return 0.0;
                }

                return this.scrollData.Viewport.Height;
            }
        }

        /// <summary>
        /// Gets a value that represents the horizontal offset.
        /// </summary>
        public double HorizontalOffset
        {
            get
            {
                if (this.scrollData == null)
                {
                    return 0.0;
                }

                // Reads the coerced offset from the last measure, not the requested Offset, so
                // right after a SetHorizontalOffset call this still returns the previous value.
                return this.scrollData.ComputedOffset.X;
            }
        }

        /// <summary>
        /// Gets a value that represents the vertical offset.
        /// </summary>
        public double VerticalOffset
        {
            get
            {
                if (this.scrollData == null)
                {
                    return 0.0;
                }

                // Like the horizontal case, a value passed to SetVerticalOffset only shows up here
                // after measure has coerced it and copied it into ComputedOffset.
                return this.scrollData.ComputedOffset.Y;
            }
        }

        public double ChildDefaultLength
        {
            get
            {
                return (double)GetValue(ChildDefaultLengthProperty);
            }

            set
            {
                SetValue(ChildDefaultLengthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a ScrollViewer element that controls scrolling behavior.
        /// </summary>
        public ScrollViewer ScrollOwner
        {
            get
            {
                // Reading the owner creates the scroll data as a side effect.
                this.EnsureScrollData();
                return this.scrollData.ScrollOwner;
            }

            set
            {
                this.EnsureScrollData();
                if (value != this.scrollData.ScrollOwner)
                {
                    // Attaching a different viewer clears offset, extent and viewport and
                    // invalidates measure, so values left from the old viewer are not reported to
                    // the new one.
                    ListBoxPanel.ResetScrolling(this);
                    this.scrollData.ScrollOwner = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether we are participating in ScrollInfo scenarios.
        /// </summary>
        internal bool IsScrolling
        {
            // True only after a ScrollViewer has attached itself; measure, arrange and MakeVisible
            // skip all scrolling work without it.
            get { return this.scrollData != null && this.scrollData.ScrollOwner != null; }
        }

        IPanelHelper IPanelKeyboardHelper.PanelHelper
        {
            get;

            set;
        }

        internal IndexTree IndexTree
        {
            get { return this.indexTree; }
        }

        #endregion

        #region Private properties

        private ItemsControl Owner
        {
            get
            {
                if (this.owner == null)
                {
                    // The lookup result is cached once it is non-null; while it is null the lookup
                    // repeats on every access.
                    this.owner = ItemsControl.GetItemsOwner(this);
                }

                return this.owner;
            }
        }

        private int ItemCount
        {
            get
            {
                if (this.Owner == null)
                {
                    return 0;
                }

                // Counts items, not generated containers.
                return this.Owner.Items.Count;
            }
        }

        private int CacheEnd
        {
            get
            {
                // Inclusive last index of the cache window; for example cacheStart 10 with
                // visibleCount 5 gives 14. With no visible containers it returns 0.
                int visible = this.visibleCount;
                if (visible > 0)
                {
                    return this.cacheStart + visible - 1;
                }

                return 0;
            }
        }

        private bool IsVirtualizing
        {
            get
            {
                return this.vspIsVirtualizing;
            }

            set
            {
                // Turning virtualization off, or turning it on before the panel is an items host,
                // drops the logical list; EnsureRealizedChildren rebuilds it from InternalChildren
                // when it is needed again.
                if (!value || !this.IsItemsHost)
                {
                    this.realizedChildren = null;
                }

                this.vspIsVirtualizing = value;
            }
        }

        private IList RealizedChildren
        {
            get
            {
                if (this.IsVirtualizing)
                {
                    // When virtualizing, the logical list is built lazily from the current visual
                    // children on first use.
                    this.EnsureRealizedChildren();
                    return this.realizedChildren;
                }
                else
                {
                    return this.InternalChildren;
                }
            }
        }

        #endregion

        #region Public methods

        public virtual void LineUp()
        {
            // The request is clamped at zero by SetVerticalOffset; the upper limit is applied
            // later in measure against the extent.
            this.SetVerticalOffset(this.VerticalOffset - ListBoxPanel.ScrollLineDelta);
        }

        public virtual void LineDown()
        {
            this.SetVerticalOffset(this.VerticalOffset + ListBoxPanel.ScrollLineDelta);
        }

        public virtual void LineLeft()
        {
            this.SetHorizontalOffset(this.HorizontalOffset - ListBoxPanel.ScrollLineDelta);
        }

        public virtual void LineRight()
        {
            this.SetHorizontalOffset(this.HorizontalOffset + ListBoxPanel.ScrollLineDelta);
        }

        public virtual void PageUp()
        {
            // A page is one viewport height, taken from the last measured viewport.
            this.SetVerticalOffset(this.VerticalOffset - this.ViewportHeight);
        }

        public virtual void PageDown()
        {
            this.SetVerticalOffset(this.VerticalOffset + this.ViewportHeight);
        }

        public virtual void PageLeft()
        {
            this.SetHorizontalOffset(this.HorizontalOffset - this.ViewportWidth);
        }

        public virtual void PageRight()
        {
            this.SetHorizontalOffset(this.HorizontalOffset + this.ViewportWidth);
        }

        public virtual void MouseWheelUp()
        {
            // Moves by the system wheel line count times the line step; for example, three lines
            // give 72 pixels.
            this.SetVerticalOffset(
                this.VerticalOffset - (System.Windows.SystemParameters.WheelScrollLines * ListBoxPanel.ScrollLineDelta));
        }

        public virtual void MouseWheelDown()
        {
            this.SetVerticalOffset(
                this.VerticalOffset + (System.Windows.SystemParameters.WheelScrollLines * ListBoxPanel.ScrollLineDelta));
        }

        public virtual void MouseWheelLeft()
        {
            // Horizontal wheel scrolling always uses three line steps, whatever the system
            // setting.
            this.SetHorizontalOffset(this.HorizontalOffset - 3 * ListBoxPanel.ScrollLineDelta);
        }

        public virtual void MouseWheelRight()
        {
            this.SetHorizontalOffset(this.HorizontalOffset + 3 * ListBoxPanel.ScrollLineDelta);
        }

        public void SetHorizontalOffset(double offset)
        {
            // Creates the scroll data so an offset can be stored before any ScrollViewer attaches.
            this.EnsureScrollData();

            // Validate input
            double validatedOffset = ValidateInputOffset(offset, "HorizontalOffset");

            // Verify that there's enough content to scroll & scrolling is allowed.
            if (!DoubleUtil.AreClose(validatedOffset, this.scrollData.Offset.X))
            {
                // Only the requested offset is stored; measure later coerces it and copies the
                // result into ComputedOffset.
                this.scrollData.Offset = new Vector(validatedOffset, this.scrollData.Offset.Y);

                this.OnViewportOffsetChanged();
                this.InvalidateMeasure();
            }
        }

        /// <summary>
        /// Stores the requested vertical offset and invalidates measure. The coerced value becomes
        /// visible through VerticalOffset only after the next measure pass.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            this.EnsureScrollData();

            // Validate input
            double validatedOffset = ValidateInputOffset(offset, "VerticalOffset");

            // Verify that there's enough content to scroll & scrolling is allowed.
            if (!DoubleUtil.AreClose(validatedOffset, this.scrollData.Offset.Y))
            {
                this.scrollData.Offset = new Vector(this.scrollData.Offset.X, validatedOffset);

                this.OnViewportOffsetChanged();
            }
        }

        /// <summary>
        /// Converts the rectangle into panel coordinates and, for each axis, computes the smallest
        /// scroll that brings it into view. It clamps that offset to the scrollable range, stores
        /// it, and returns the part of the rectangle that will be visible.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            Vector offset = default(Vector);
            Rect parentRect = default(Rect);

            // Rejects empty rectangles, null, the panel itself and visuals that are not its
            // descendants.
            if (rectangle.IsEmpty || visual == null || visual == this || !this.IsAncestorOf(visual))
            {
                return Rect.Empty;
            }

            Point childPoint = default(Point);

            try
            {
                // If the transform throws, childPoint keeps its default (0,0) and the rectangle is
                // treated as if it sat at the panel origin.
                childPoint = visual.TransformToVisual(this).Transform(new Point(rectangle.X, rectangle.Y));
            }
            catch (Exception)
            {
                // A detach may occur while calling TransformToVisual.
            }

            rectangle.X = childPoint.X;
            rectangle.Y = childPoint.Y;

            // We can short-circuit everything if we don't have scroll info (virtualizing panel)...
            if (!this.IsScrolling) 
            {
                // Without a scroll owner there is no offset to change, so the rectangle is
                // returned in panel coordinates as it is.
                return rectangle;
            }

            // Each call fills only its own axis of offset and parentRect, so both calls are needed
            // for a complete result.
            this.MakeVisiblePhysicalHelper(rectangle, ref offset, ref parentRect, true);
            this.MakeVisiblePhysicalHelper(rectangle, ref offset, ref parentRect, false);

            // Keeps the new offset within zero and extent minus viewport on each axis.
            offset.X = CoerceOffset(offset.X, this.scrollData.Extent.Width, this.scrollData.Viewport.Width);
            offset.Y = CoerceOffset(offset.Y, this.scrollData.Extent.Height, this.scrollData.Viewport.Height);

            // We have set our layout with respect to our HorizontalOffset and VerticalOffset in MeasureOverride
            // Only if they remain unchanged, parentRect is valid.
            if (!DoubleUtil.AreClose(offset, this.scrollData.Offset))
            {
                // The values are set here so that measure is invalidated and
                // our layout accounts for the changed viewport.
                this.scrollData.Offset = offset;

                this.InvalidateMeasure();

                // Tells the ScrollViewer to read the new offsets and extent again.
                this.OnScrollChange();
            }

            return parentRect;
        }

        /// <summary>
        /// Gets the bounds of an element relative to the root visual.
        /// </summary>
        /// <param name="element">The element is being looked for the corresponding bounds rectangle from the root of this <see cref="ListBoxPanel"/>.</param>
        /// <returns>The bounds <see cref="Rect"/> of the <see cref="UIElement"/>.</returns>
        internal static Rect GetRectangle(DependencyObject element)
        {
            // Only elements this panel has arranged carry the IsMeasureValid flag; all others
            // yield Rect.Empty.
            var uiElement = element as UIElement;
            if (uiElement != null && ListBoxPanel.GetIsMeasureValid(element))
            {
                // Bounds are taken relative to the root visual that ApplicationHelper returns for
                // the element; with no root visual the result is Rect.Empty.
                var rootVisual = ApplicationHelper.GetRootVisual(uiElement);
                if (rootVisual != null)
                {
                    // use the transform mechanism to get the location of the element on the screen
                    // (this is somewhat dangerous, because we do not know if the transform will fail,
                    // for example, if the element is not a Visual...)
                    GeneralTransform transform = null;
                    try
                    {
                        transform = uiElement.TransformToVisual(rootVisual);
                    }
                    catch
                    {
                        return Rect.Empty;
                    }

                    double x = 0.0;
                    double y = 0.0;
                    double w = uiElement.RenderSize.Width;
                    double h = uiElement.RenderSize.Height;
                    if (w < 0)
                    {
                        // This occurs when arranged size is less than desired
                        // size.  We choose to provide our client with the 
                        // centerpoint of their UIElement as a size that can fit.
                        x = uiElement.RenderSize.Width * 0.5;
                        w = 0;
                    }

                    if (h < 0)
                    {
                        // This occurs when arranged size is less than desired
                        // size.  We choose to provide our client with the 
                        // centerpoint of their UIElement as a size that can fit.
                        y = uiElement.RenderSize.Height * 0.5;
                        h = 0;
                    }

                    // TransformBounds returns the axis-aligned box around the transformed
                    // rectangle, in root coordinates.
                    return transform.TransformBounds(new Rect(x, y, w, h));
                }
            }

            return Rect.Empty;
        }

        #endregion

        #region Internal methods

        // Ensures that offsets are within min and max
        internal static double CoerceOffset(double offset, double extent, double viewport)
        {
            // The upper clamp runs first, so when the extent is smaller than the viewport the
            // negative limit is then raised to zero by the lower clamp. For example, extent 1000
            // and viewport 400 turn 700 into 600, and -5 becomes 0.
            if (offset > extent - viewport)
            {
                offset = extent - viewport;
            }

            if (offset < 0)
            {
                offset = 0;
            }

            return offset;
        }

        // Computes offset that would minimally meet the viewport
        internal static double ComputeScrollOffsetWithMinimalScroll(double topView, double bottomView, double topChild, double bottomChild)
        {
            // Works in one axis. For example, with the view from 100 to 500, a child from 550 to
            // 600 is below and fits, so the result is 600 - 400 = 200 (bottom aligned). A child
            // from 50 to 90 gives 50 (top aligned), and one from 200 to 300 keeps 100.
            bool isAbove = DoubleUtil.LessThan(topChild, topView) && DoubleUtil.LessThan(bottomChild, bottomView);
            bool isBelow = DoubleUtil.GreaterThan(bottomChild, bottomView) && DoubleUtil.GreaterThan(topChild, topView);

            // Whether the child is bigger than the view
            bool fTooBig = (bottomChild - topChild) > (bottomView - topView);

            // Align the top of the child with the top of the view
            if (isAbove && !fTooBig ||
                (isBelow && fTooBig))
            {
                return topChild;
            }

            // Fits into viewport, no scroll required
            if (!isAbove && !isBelow)
            {
                // A child taller than the view that covers both edges is neither above nor below,
                // so the offset stays the same.
                return topView;
            }

            // Scroll just enough to bring the bottom of the child into view.
            return bottomChild - (bottomView - topView);
        }

        // Does some simple validation on input.
        internal static double ValidateInputOffset(double offset, string parameterName)
        {
            //verify that double.NaN was not passed in.
            if (Double.IsNaN(offset))
                throw new ArgumentOutOfRangeException(parameterName, "ScrollViewer_CannotBeNaN");

            // Negative requests become zero. For example, LineUp at offset 10 asks for -14 and
            // gets 0.
            return Math.Max(0, offset);
        }

        internal static bool IsValidOrientation(Object orientationValue)
        {
            // Unboxes the value as Orientation; only the two defined members pass.
            var orientation = (Orientation)orientationValue;

            return orientation == Orientation.Horizontal || orientation == Orientation.Vertical;
        }

        internal void OnViewportOffsetChanged()
        {
            // Viewport has changed, so remeasure children
            this.InvalidateMeasure();
        }

        internal void BringIndexIntoViewInternal(int index)
        {
            // Lets internal callers reach the protected override.
            this.BringIndexIntoView(index);
        }

        protected override void BringIndexIntoView(int index)
        {
            // Validate index
            if (!(index >= 0 && index < this.ItemCount))
            {
                // Indexes outside the current item list throw instead of being clamped.
                throw new ArgumentOutOfRangeException("index");
            }

            // Before any item has been measured or added, the tree is null and the call does
            // nothing.
            if (this.indexTree != null)
            {
                if(index == 0)
                {
                    // The first item always maps to offset zero, without consulting the tree.
                    this.SetVerticalOffset(0);
                    return;
                }

                var offset = this.indexTree.CumulativeValue(index - 1);
                this.SetVerticalOffset(offset);
            }
        }

        /// <summary>
        /// Determines the range of items that are necessary to generate and position based on
        /// the current viewport, and will do so.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            Size desiredSize = default(Size);
            Size childConstraint = availableSize;
            int firstViewportIndex;
            double firstItemOffset;
            double prevHeight = 0.0;

            ItemsControl itemsControl = this.Owner;

            // If we're bigger than the viewport and we don't have a scroller, then we can't cache.
            // We need a scroller in order to perform any caching. If we're not scrolling, that means
            // we can't call a scroller set IsScrolling and we can't cache.
            // If we don't have an items owner then we have nothing to offer and therefore don't ever cache.
            if (!this.IsScrolling || (availableSize.Height == 0.0) || this.Owner == null || this.ItemCount == 0)
            {
                // Without a scroll owner, a zero height, an items owner or items, the base measure
                // runs, which requests no size and generates no containers in this pass.
                return base.MeasureOverride(availableSize);
            }

            // The viewport is in content coordinates and built from the requested Offset, not the
            // computed one, so a fresh SetVerticalOffset is honoured in this pass.
            Rect viewportRect = new Rect(this.scrollData.Offset.X, this.scrollData.Offset.Y, availableSize.Width, availableSize.Height);

            int itemCount = this.ItemCount;
            IList children = this.RealizedChildren;
            IItemContainerGenerator generator = this.ItemContainerGenerator;

            // Measure still has to pass a constraint to children in the non-scrolling direction.
            childConstraint.Height = Double.PositiveInfinity;
            if (this.IsScrolling && this.CanHorizontallyScroll)
            {
                childConstraint.Width = double.PositiveInfinity;
            }

            // The goal of this first phase is to measure enough items to fill the viewport, 
            // determine the maximum cross-size of all items that we have measured so far,
            // and then the desired size of the panel along the scrolling direction, which 
            // is equal to the sum of all the items we've measured.
            firstViewportIndex = this.ComputeIndexOfFirstVisibleItem(viewportRect, out firstItemOffset);
            // Found by looking up the requested vertical offset in the height tree.
            // firstItemOffset receives the summed height of the items above it.
            this.firstVisibleChildIndex = firstViewportIndex;

            // Starts the desired height at the summed height of all items above the first visible
            // one, so the per-item heights added below give the bottom of the measured run;
            // prevHeight keeps that starting value.
            desiredSize = this.ExtendDesiredSize(desiredSize, firstViewportIndex, true);

            prevHeight = desiredSize.Height;

            if (IsVirtualizing)
            {
                // This cleanup runs before visibleCount is reset, so the cache window still has
                // the size from the previous pass. Containers that have scrolled out are recycled
                // and can be reused by the generator below.
                this.CleanupContainers(firstViewportIndex, itemsControl);
            }

            int childIndex = this.firstVisibleChildIndex;
            // childIndex receives the position in the logical list where the first generated
            // container belongs.
            GeneratorPosition position = this.IndexToGeneratorPositionForStart(this.IsVirtualizing ? firstViewportIndex : 0, out childIndex);

            this.visibleCount = 0;

            var itemHeight = 0.0;
            if (itemCount > 0)
            {
                // Passing true for allowStartAtRealizedItem makes the generator return an already
                // realized container at the start position instead of skipping it.
                using (generator.StartAt(position, GeneratorDirection.Forward, true))
                {
                    for (int itemIndex = this.IsVirtualizing ? firstViewportIndex : 0; itemIndex < itemCount; itemIndex++, childIndex++)
                    {
                        bool newlyRealized;

                        // newlyRealized is false for a recycled or already existing container;
                        // that case is handled by moving rather than inserting.
                        var child = generator.GenerateNext(out newlyRealized) as UIElement;

                        if (child == null)
                        {
                            // can't generate any more items right now
                            break;
                        }

                        // Places the container in the logical list at childIndex and, if needed,
                        // in the visual collection.
                        this.AddContainerFromGenerator(childIndex, child, newlyRealized);

                        this.visibleCount++;

                        // Forces a new measure even when the constraint is the same, since a
                        // recycled container may now show a different item.
                        child.InvalidateMeasure();

                        child.Measure(childConstraint);

                        var childSize = child.DesiredSize;

                        itemHeight = childSize.Height;

                        // Replaces the estimate for this item with its real height, so later
                        // offsets and the extent use the measured value.
                        this.UpdateIndextree(itemIndex, itemHeight);

                        // Grow our desired size in the width direction, which must be the maximum
                        // of all the items we've measured so far.
                        desiredSize.Width = Math.Max(desiredSize.Width, childSize.Width);

                        // Then, tally up their combined height, which equals all the items we've measured so far.
                        desiredSize.Height += childSize.Height;
                        
                        // There's a populated viewport now, so we can quit measuring.
                        if (this.IsVirtualizing && itemIndex >= firstViewportIndex)
                        {
                            // If the items we have walked so far are bigger than the viewport, stop generating.
                            var height = viewportRect.Height;

                            // Left side: the distance from the viewport top to the bottom of the
                            // last measured item. For example, offset 130, first item top 120,
                            // heights 50 and viewport 200: after four items 200 - 10 = 190 does
                            // not stop, but after five 250 - 10 = 240 exceeds 224 and generation
                            // stops.
                            if (desiredSize.Height - prevHeight + firstItemOffset - viewportRect.Y > height + ListBoxPanel.ScrollLineDelta)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // Reuses itemCount as one past the last generated item index, capped at the number of
            // items.
            itemCount = Math.Min(itemsControl.Items.Count, firstViewportIndex + this.visibleCount);

            // With before set to false, the height becomes the tree's total for all items,
            // measured and estimated. That total is the extent reported to the ScrollViewer, and
            // the measured width is kept.
            desiredSize = this.ExtendDesiredSize(desiredSize, itemCount, false);

            if (this.IsScrolling)
            {
                var offset = new Vector(viewportRect.X, viewportRect.Y);
                // Coerces the offset against the new extent and viewport. It returns true only
                // when the coerced offset differs from the previous computed one, for example
                // after items are removed and the old offset now lies past the end.
                if (this.SetAndVerifyScrollingData(
                    new Size(viewportRect.Width, viewportRect.Height),
                    desiredSize,
                    offset))
                {
                    // If we changed the scrolling data, we are out of date since we've done this with the
                    // *last* measured set of data. We want to do a re-layout with the new data available rather
                    // than returning a bad desired size.
                    this.MeasureOverride(availableSize);
                }
            }

            if (this.IsVirtualizing)
            {
                // Runs again with this pass's visibleCount, so the cache window now matches the
                // containers just generated.
                this.CleanupContainers(firstViewportIndex, itemsControl);
            }

            // The desired height is the whole list's height, not the viewport's.
            return desiredSize;
        }

        private void UpdateIndextree(int index, double length)
        {
            if (this.indexTree == null)
            {
                // The first height recorded creates the tree, using this measured height where
                // EnsureIndexTree would use ChildDefaultLength.
                this.indexTree = new IndexTree(this.ItemCount, length);
            }

            this.indexTree[index] = length;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var finalRect = new Rect(new Point(), finalSize);
            // Scroll data is read below, so it must exist even when no viewer is attached.
            this.EnsureScrollData();

            if (this.IsScrolling)
            {
                var computedVerticalOffset = scrollData.ComputedOffset.Y;

                // Content is shifted up and left by the computed offsets, so the scrolled-off part
                // lands at negative coordinates.
                finalRect.X = -1 * this.scrollData.ComputedOffset.X;
                finalRect.Y = -computedVerticalOffset;
            }

            IList children;
            var order = true;

            if (this.IsVirtualizing)
            {
                // VSP more truthful in that when it generates a
                // container, it doesn't have to put it in the visual tree
                // so it might call Generator.Generate(1, 5) (for example),
                // yet Children.Count might be 6, which means that the extra kid
                // is in the visual tree as a disconnected node
                children = Owner.Items;
                // In this branch the visual Children are walked and each is placed by its own item
                // index, since visual order does not follow item order.
                order = false;
            }
            else
            {
                // Use the realized children, as they are kept in the intended logical order.
                children = this.RealizedChildren;
            }

            var childrenCount = children != null ? children.Count : 0;
            var itemHeight = 0.0;
            var cp = this.ItemContainerGenerator as ItemContainerGenerator;
            
            if(order)
            {
                // Stacks children one after another, each at the previous child's bottom. For
                // example, offset 30 and heights 40 and 50 put the first child at -30 and the
                // second at 10.
                for (int i = 0; i < childrenCount; i++)
                {
                    UIElement child = null;

                    child = (UIElement)children[i];

                    var desiredSize = child.DesiredSize;

                    finalRect.Y += itemHeight;
                    itemHeight = desiredSize.Height;
                    finalRect.Height = itemHeight;
                    finalRect.Width = Math.Max(finalSize.Width, desiredSize.Width);

                    child?.Arrange(finalRect);
                    // Marks the container as arranged, which GetRectangle needs and cleanup later
                    // clears.
                    SetIsMeasureValid(child, true);
                }
            }
            else
            {
                // Walks every visual child, including collapsed recycled containers, which are
                // arranged as well.
                for (int i = 0; i < this.Children.Count; i++)
                {
                    var child = this.Children[i];
                    if (child == null)
                    {
                        break;
                    }

                    var desiredSize = child.DesiredSize;

                    // ItemContainerGenerator.IndexFromContainer returns -1 for a container not
                    // linked to an item, so such a container falls to the else branch and is
                    // placed like item 0.
                    var myClientItemIndex = cp.IndexFromContainer(child);
                    if (myClientItemIndex > 0)
                    {
                        // The tree's cumulative value up to the previous item gives this item's
                        // top in content coordinates. For example, if items 0 to 4 sum to 200 and
                        // the offset is 100, item 5 is placed at Y = 100.
                        finalRect.Y = this.indexTree.CumulativeValue(myClientItemIndex - 1) - scrollData.ComputedOffset.Y;
                    }
                    else
                    {
                        finalRect.Y = -scrollData.ComputedOffset.Y;
                    }

                    finalRect.Width = Math.Max(finalSize.Width, desiredSize.Width);
                    finalRect.Height = desiredSize.Height;
                    
                    child?.Arrange(finalRect);
                    SetIsMeasureValid(child, true);
                }
            }

            return finalSize;
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            // The base handler runs first; the tree and containers are then adjusted so that item
            // indexes and height entries stay parallel.
            base.OnItemsChanged(sender, args);

            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // A tree built here already counts the new item. Otherwise the generator
                    // position is turned into an item index, and the new item gets the default
                    // height until it is measured.
                    if (this.indexTree == null)
                    {
                        this.EnsureIndexTree();
                        break;
                    }
                    this.indexTree.Insert(this.ItemContainerGenerator.IndexFromGeneratorPosition(args.Position), this.ChildDefaultLength);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // The generator has already dropped the item, so the index is read from the
                    // realized child before a removed container, else from the position itself.
                    int itemIndex = args.Position.Index > 0 && args.Position.Offset == 0
                        ? this.ItemContainerGenerator.IndexFromGeneratorPosition(new GeneratorPosition(args.Position.Index - 1, 1))
                        : Math.Max(0, this.ItemContainerGenerator.IndexFromGeneratorPosition(args.Position));
                    this.OnItemsRemove(args);

                    if (this.indexTree != null)
                    {
                        this.indexTree.RemoveAt(itemIndex);
                    }

                    break;
                case NotifyCollectionChangedAction.Replace:
                    this.EnsureIndexTree();
                    // Containers for replaced items are removed so they are generated again; their
                    // tree entries keep the old heights until measure overwrites them.
                    this.OnItemsReplace(args);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Drops the tree and the logical list, and zeroes offset, extent and viewport,
                    // so the next measure starts from the top and rebuilds heights as items are
                    // measured.
                    this.indexTree = null;
                    if (this.realizedChildren != null)
                    {
                        this.realizedChildren.Clear();
                    }

                    if (this.scrollData != null)
                    {
                        this.scrollData.ClearLayout();
                    }

                    break;
            }

            // Every kind of change leads to a new measure.
            this.InvalidateMeasure();
        }

        protected override void OnClearChildren()
        {
            base.OnClearChildren();
            // The next access rebuilds the logical list from the now-empty visual children.
            this.realizedChildren = null;
        }

        #endregion

        #region Private Helpers

        private static bool GetIsMeasureValid(DependencyObject obj)
        {
            return (bool)obj.GetValue(ListBoxPanel.IsMeasureValidProperty);
        }

        private static void SetIsMeasureValid(DependencyObject obj, bool value)
        {
            obj.SetValue(ListBoxPanel.IsMeasureValidProperty, value);
        }

        private static void ResetScrolling(ListBoxPanel element)
        {
            element.InvalidateMeasure();
            if (element.IsScrolling)
            {
                // Clears offset, extent and viewport; the computed offset stays until measure
                // replaces it.
                element.scrollData.ClearLayout();
            }
        }

        /// <summary>
        /// Calculate stackDesiredSize based on desiredSize of individual item measures or on indexTree.
        /// </summary>
        private Size ExtendDesiredSize(Size stackDesiredSize, int pivotIndex, bool before)
        {
            // Returns the height of the items before pivotIndex when before is true, and the total
            // height of all items otherwise; the width of the incoming size is kept. For example,
            // heights 30, 40 and 50 with pivot 2 give 70 before and 120 after.
            int itemCount = this.ItemCount;

            // cases where expected size can be 0.
            if (itemCount == 0)
            {
                return new Size();
            }

            double pivot = 0.0;
            if (pivotIndex >= 1)
            {
                // A pivot of 0 has nothing above it, so the tree is not touched in that case.
                pivot = this.indexTree.CumulativeValue(pivotIndex - 1);
            }

            double pivotHeight = 0.0;
            if (before)
            {
                pivotHeight = pivot;
            }
            else
            {
                //panel scrolled to the end, pivotIndex is at the top
                pivotHeight = this.indexTree.CumulativeValue(itemCount - 1);
            }

            return new Size(stackDesiredSize.Width, pivotHeight);
        }

        // Returns the index of the topmost visible item.
        private int ComputeIndexOfFirstVisibleItem(Rect viewport, out double firstItemOffset)
        {
            firstItemOffset = 0;

            if (this.indexTree != null)
            {
                if (viewport.IsEmpty)
                {
                    //case 1: any of the dimensions is 0.
                    return 0;
                }

                var verticalOffset = viewport.Y;
                // Maps the offset to an item index through the tree; a negative result is raised
                // to 0 below.
                var first = this.indexTree.CumulativeIndex(verticalOffset);
                if (first > 0)
                {
                    // Records the top of the first visible item, which measure uses to work out
                    // how far that item sticks up above the viewport.
                    firstItemOffset = this.indexTree.CumulativeValue(first - 1);
                }

                if (first < 0)
                {
                    first = 0;
                }

                return first;
            }

            // If index tree is null at this point it means the panel is empty
            return 0;
        }

        private void InsertNewContainer(int childIndex, UIElement container)
        {
            // A new container is always inserted into the visual collection.
            this.InsertContainer(childIndex, container, false);
        }

        // Inserts a recycled container, which may already be in the visual tree.
        private bool InsertRecycledContainer(int childIndex, UIElement container)
        {
            // Returns true when the recycled container is already parented and was left where it
            // was instead of being added.
            return this.InsertContainer(childIndex, container, true);
        }

        private bool InsertContainer(int childIndex, UIElement container, bool isRecycled)
        {
            // Puts the container in both collections: the visual collection at the slot after its
            // logical predecessor, and the logical list at childIndex.
            this.EnsureRealizedChildren();

            bool returnValue = false;
            UIElementCollection children = this.InternalChildren;

            int insertionPosition = 0;
            if (childIndex > 0)
            {
                // Looks up the visual position of the preceding logical container and inserts just
                // after it. For example, logical index 3 goes after the visual position of logical
                // item 2.
                insertionPosition = this.ChildIndexFromRealizedIndex(childIndex - 1);
                insertionPosition++;
            }

            // Try fastpath for recycled item
            if (!isRecycled || insertionPosition >= children.Count || children[insertionPosition] != container)
            {
                // Need to verify because the container may already be at the right place.
                // This can happen when an item and its container are persisted across virtualization.
                if (insertionPosition < children.Count)
                {
                    int visibleOffset = insertionPosition;

                    // Ensure we are not hitting situation when (!isRecycled && (GetParent() != null) &&
                    // we should just realize existing child
                    if (!isRecycled || VisualTreeHelper.GetParent(container) == null)
                    {
                        this.InsertInternalChild(visibleOffset, container);
                    }
                }
                else
                {
                    if (isRecycled && (VisualTreeHelper.GetParent(container) != null))
                    {
                        // Past the end of the visual collection, an already parented recycled
                        // container is not added again, and this is reported to the caller.
                        returnValue = true;
                    }
                    else
                    {
                        this.AddInternalChild(container);
                    }
                }
            }

            if (this.IsVirtualizing)
            {
                // The logical list always receives the container when virtualizing, whether or not
                // the visual collection changed.
                this.realizedChildren.Insert(childIndex, container);
            }

            // Prepare the container after it is added properly to the tree.
            this.ItemContainerGenerator.PrepareItemContainer(container);
            return returnValue;
        }

        private bool AddContainerFromGenerator(int childIndex, UIElement child, bool newlyRealized)
        {
            bool returnValue = false;
            if (newlyRealized)
            {
                // InsertInternalChild where we have mixed insertion and adding containers
                // seem to be problematic. In particular, InsertInternalChild(0,...) where there're
                // no other children. The problem is basically Arrange is not happening correctly
                this.InsertNewContainer(childIndex, child);
            }
            else
            {
                IList children = this.RealizedChildren;

                // Recycled container need to be rendered because we may need to participate in layout.
                child.Visibility = Visibility.Visible;

                // We may have the situation where we get a recycled container but it is not where we
                // expected it to go. This happens where we move recyled containers around (ScrollIntoView, for
                // example). At the moment we only handle the case where we move a container toward the end of the list
                // (we need to handle the case where we move stuff in the middle of the list or at the beginning
                // later...
                if (childIndex >= children.Count || children[childIndex] != child)
                {
                    returnValue = this.InsertRecycledContainer(childIndex, child);
                }
            }

            return returnValue;
        }

        private void OnItemsRemove(ItemsChangedEventArgs args)
        {
            // Removes the containers of the removed items, starting at the generator position.
            this.RemoveChildRange(args.Position, args.ItemCount, args.ItemUICount);
        }

        private void OnItemsReplace(ItemsChangedEventArgs args)
        {
            // A replace drops the old containers; new ones are generated on the next measure.
            this.RemoveChildRange(args.Position, args.ItemCount, args.ItemUICount);
        }

        private void OnItemsMove(ItemsChangedEventArgs args)
        {
            this.RemoveChildRange(args.OldPosition, args.ItemCount, args.ItemUICount);
        }

        private void RemoveChildRange(GeneratorPosition position, int itemCount, int itemUICount)
        {
            UIElementCollection children = this.InternalChildren;
            // A position with a positive offset refers to an item after realized child Index, so
            // removal starts at the next child. For example, position (2, 1) starts at child 3.
            int childIndex = position.Index;

            if (position.Offset > 0)
            {
                // Remove operation starts to remove containers from the next index
                childIndex++;
            }

            // Nothing is removed when the start lies past the last visual child or when the change
            // had no containers.
            if (childIndex < children.Count)
            {
                var countToClear = itemUICount;
                if (countToClear > 0)
                {
                    if (this.IsVirtualizing)
                    {
                        // When virtualizing, the containers are collapsed and dropped from the
                        // logical list but stay in the visual collection.
                        this.RemoveInternalChildRangeOverride(childIndex, countToClear);
                    }
                    else
                    {
                        this.RemoveInternalChildRange(childIndex, countToClear);
                        if (this.IsVirtualizing)
                        {
                            this.realizedChildren.RemoveRange(childIndex, countToClear);
                        }
                    }
                }
            }
        }

        private void AdjustCacheWindow(int firstViewport, int itemCount)
        {
            int viewportStart = firstViewport;
            // Slides the cache window, whose size is visibleCount, so it covers the current
            // viewport. For example, cacheStart 0 and visibleCount 5 give an end of 4; a viewport
            // starting at 3 ends at 7, so cacheStart moves by 3 to 3.
            int viewportEnd = firstViewport + this.visibleCount - 1;

            if (viewportEnd >= itemCount)
            {
                // Keeps the viewport end inside the item list near the bottom.
                viewportEnd = itemCount - 1;
            }

            int oldEnd = this.CacheEnd;

            if (viewportStart < this.cacheStart)
            {
                // Scrolling up moves the window start to the viewport start, for example from 3
                // back to 1.
                this.cacheStart = viewportStart;
            }
            else if (viewportEnd > oldEnd)
            {
                this.cacheStart += viewportEnd - oldEnd;
            }
        }

        private bool IsOutsideCacheWindow(int itemIndex)
        {
            // True when the item index falls outside the inclusive range from cacheStart to
            // CacheEnd.
            return (itemIndex < this.cacheStart || itemIndex > this.CacheEnd);
        }

        private void CleanupContainers(int firstViewport, ItemsControl itemsControl)
        {
            if (itemsControl == null)
            {
                // This occurs when the panel no longer has a parent.  In this case we will have
                // executed the last pass through this method and cleaned up all of the containers.
                return;
            }

            int startIndex = -1;
            int cleanupRangeCount = 0;
            int lastGeneratedIndex = -1;
            int generatedIndex;
            // Walks the logical list in order, collecting contiguous runs of containers outside
            // the cache window. Each run is recycled as one range, and a break in item indexes or
            // a container inside the window closes a run.
            IList children = this.RealizedChildren;
            bool childrenRemoved = false;

            // Nothing to do
            if (children.Count == 0)
            {
                return;
            }

            UIElement child;
            int itemCount = this.ItemCount;

            // The window is moved to the new viewport before containers are tested against it.
            this.AdjustCacheWindow(firstViewport, itemCount);

            // Walk the children and see which ones we can remove
            for (int childIndex = 0; childIndex < children.Count; childIndex++)
            {
                child = (UIElement)children[childIndex];
                generatedIndex = lastGeneratedIndex;
                // Maps the logical position to an item index through the generator.
                lastGeneratedIndex = this.GetGeneratedIndex(childIndex);
                
                // Item indexes that are not consecutive mean there is a gap, so any pending run
                // must end before this child joins a new one.
                if (lastGeneratedIndex - generatedIndex != 1)
                {
                    childrenRemoved = true;
                }

                // NOTE: we're in the middle of enum when doing this; we must do this now, and adjust the
                // loop index to account for the removal, because CleanupRange will force
                // another enum to occur if we do this lazily afterward (assuming there are multiple ranges)
                if (childrenRemoved)
                {
                    if (startIndex >= 0 && cleanupRangeCount > 0)
                    {
                        this.CleanupRange(children, this.ItemContainerGenerator, startIndex, cleanupRangeCount);
                        // CleanupRange removes the run from the logical list, so the loop index is
                        // moved back by its length to keep pointing at the current child.
                        childIndex -= cleanupRangeCount;
                        cleanupRangeCount = 0;
                        startIndex = -1;
                    }

                    childrenRemoved = false;
                }

                if (this.IsOutsideCacheWindow(lastGeneratedIndex))
                {
                    if (startIndex == -1)
                    {
                        startIndex = childIndex;
                    }

                    cleanupRangeCount++;

                    // Clearing measure invalid is how we truly mark a container for cleanup.
                    // Without this, someone can call InvalidateMeasure on the child directly and it will
                    // reenter the tree.  When we truly have a child that we want to clean up, we make sure
                    // we're the ONLY one that has a legal reference to that child by clearing their
                    // IsMeasureValid flag.  This protects us from a child calling InvalidateMeasure() directly,
                    // and reentering themselves in the tree.  When they do that, MeasureOverride won't be called,
                    // and they're TRULY eligible for us to remove.
                    child.ClearValue(ListBoxPanel.IsMeasureValidProperty);
                }
                else
                {
                    // A container inside the window ends any pending run at the next step.
                    childrenRemoved = true;
                }
            }

            // If we still have a range to remove, do so
            if (startIndex >= 0 && cleanupRangeCount > 0)
            {
                // A run that reaches the end of the list is recycled here.
                this.CleanupRange(children, this.ItemContainerGenerator, startIndex, cleanupRangeCount);
            }
        }

        // Ensure the realizedChildren array has at least the same number of children as the layout.
        private void EnsureRealizedChildren()
        {
            // EnsureRealizedChildren should only get called when we are doing UI virtualization.
            if (this.realizedChildren == null)
            {
                UIElementCollection children = this.InternalChildren;
                // The initial logical order is the current visual order.
                this.realizedChildren = new List<UIElement>(children.Count);
                for (int i = 0; i < children.Count; i++)
                {
                    this.realizedChildren.Add(children[i]);
                }
            }
        }

        // Does an in-order walk of layout children
        private int ChildIndexFromRealizedIndex(int realizedChildIndex)
        {
            if (this.IsVirtualizing && realizedChildIndex < this.RealizedChildren.Count)
            {
                // Searches forward from the same position first and falls back to a full IndexOf
                // over the visual children. When not virtualizing, or past the end of the logical
                // list, the index is returned unchanged.
                var child = realizedChildren[realizedChildIndex];

                var internalChildren = this.InternalChildren;
                for (int i = realizedChildIndex; i < internalChildren.Count; i++)
                {
                    if (internalChildren[i] == child)
                    {
                        return i;
                    }
                }

                return this.Children.IndexOf(child);
            }

            return realizedChildIndex;
        }

        private GeneratorPosition IndexToGeneratorPositionForStart(int index, out int childIndex)
        {
            var generator = this.ItemContainerGenerator;
            // With no generator, the position is built relative to the slot before the first
            // child.
            var pos = generator != null ? generator.GeneratorPositionFromIndex(index) : /* First call */ new GeneratorPosition(-1, index + 1);

            // An offset of 0 means the item is realized at child Index; otherwise the item lies
            // after that child, so the next slot is used. For example, position (2, 3) gives
            // childIndex 3.
            childIndex = pos.Offset == 0 ? pos.Index : pos.Index + 1;
            return pos;
        }

        private void CleanupRange(IList children, IItemContainerGenerator generator, int startIndex, int count)
        {
            ((IRecyclingItemContainerGenerator)generator).Recycle(new GeneratorPosition(startIndex, 0), count);

            if (this.IsVirtualizing)
            {
                this.RemoveInternalChildRangeOverride(startIndex, count);
            }
            else
            {
                this.RemoveInternalChildRange(startIndex, count);
                this.realizedChildren.RemoveRange(startIndex, count);
            }

            // Keeps firstVisibleChildIndex pointing at a valid logical position after the removal.
            this.AdjustFirstVisibleChildIndex(startIndex, count);
        }

        private void RemoveInternalChildRangeOverride(int startIndex, int count)
        {
            if (this.realizedChildren == null)
            {
                // With no logical list there is nothing to collapse or remove.
                return;
            }

            if (this.IsVirtualizing)
            {
                int endIndex = startIndex + count;
                for (int index = startIndex; index < endIndex; index++)
                {
                    // Collapsed containers stay in the visual collection, where the generator can
                    // reuse them later.
                    this.realizedChildren[index].Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                this.RemoveInternalChildRange(startIndex, count);
            }

            // The logical list always loses the range, whichever branch ran.
            this.realizedChildren.RemoveRange(startIndex, count);
        }

        private void AdjustFirstVisibleChildIndex(int startIndex, int count)
        {
            // Only removals that start before the first visible child affect it. For example, with
            // first 5, removing 1 and 2 gives 3, and removing 3 to 6 sets it to 3.
            if (startIndex < this.firstVisibleChildIndex)
            {
                // children are being removed before the first one we measured
                if (startIndex + count - 1 < this.firstVisibleChildIndex)
                {
                    // all children removed are before the first one we measured
                    // just adjust the index to the same position now
                    this.firstVisibleChildIndex -= count;
                }
                else
                {
                    // we're removing the one which we measured first. We'll
                    // fix it to the new first child so that firstVisibleChildIndex
                    // is in the valid range of child indexes
                    this.firstVisibleChildIndex = startIndex;
                }
            }
        }

        private void EnsureIndexTree()
        {
            if (this.indexTree == null)
            {
                // Every item starts at ChildDefaultLength until it is measured.
                this.indexTree = new IndexTree(this.ItemCount, this.ChildDefaultLength);
            }
        }

        private void EnsureScrollData()
        {
            if (this.scrollData == null)
            {
                // Created on demand, so setters and MakeVisible can work before a viewer attaches.
                this.scrollData = new ScrollData();
            }
        }

        private bool IsInViewport(DependencyObject element)
        {
            SetIsMeasureValid(this, true);

            return ListBoxPanel.GetRectangle(this).IntersectsWith(ListBoxPanel.GetRectangle(element));
        }

        private void OnScrollChange()
        {
            // Reading ScrollOwner creates the scroll data if it is missing.
            if (this.ScrollOwner != null)
            {
                this.ScrollOwner.InvalidateScrollInfo();
            }
        }

        private bool SetAndVerifyScrollingData(Size viewport, Size extent, Vector offset)
        {
            bool changed = false;

            // Coerces the measured offset against the new extent. For example, an extent of 800
            // with viewport 400 turns an offset of 600 into 400.
            offset.X = ListBoxPanel.CoerceOffset(offset.X, extent.Width, viewport.Width);
            offset.Y = ListBoxPanel.CoerceOffset(offset.Y, extent.Height, viewport.Height);
            bool viewportChanged = !DoubleUtil.AreClose(viewport, this.scrollData.Viewport);
            bool extentChanged = !DoubleUtil.AreClose(extent, this.scrollData.Extent);
            bool offsetChanged = !DoubleUtil.AreClose(offset, this.scrollData.ComputedOffset);

            // Immediately update user-provided offset.
            this.scrollData.Offset = offset;

            // If anything has changed, do a bunch more work.
            if (viewportChanged || extentChanged || offsetChanged)
            {
                this.scrollData.Viewport = viewport;
                this.scrollData.Extent = extent;
                this.scrollData.ComputedOffset = offset;

                // Only a change of the computed offset asks measure to run again; extent or
                // viewport changes just notify the ScrollViewer.
                if (offsetChanged)
                {
                    // The offset changed, so the caller has to measure again with the new data.
                    this.OnViewportOffsetChanged();
                    changed = true;
                }

                this.OnScrollChange();
            }

            return changed;
        }

        private void MakeVisiblePhysicalHelper(Rect rectangle, ref Vector newOffset, ref Rect newRect, bool isHorizontal)
        {
            //get the params; direction-sensitive 
            double offset;
            double viewport;
            double extent;
            double childLength;

            if (isHorizontal)
            {
                // Reads the axis's current offset and viewport, plus the rectangle's position and
                // length in panel coordinates.
                offset = this.scrollData.ComputedOffset.X;
                viewport = this.ViewportWidth;
                extent = rectangle.X;
                childLength = rectangle.Width;
            }
            else
            {
                offset = this.scrollData.ComputedOffset.Y;
                viewport = this.ViewportHeight;
                extent = rectangle.Y;
                childLength = rectangle.Height;
            }

            // Adds the offset to move the rectangle into content coordinates.
            extent += offset;

            // Compute the offset
            double visibleRectOffset = ListBoxPanel.ComputeScrollOffsetWithMinimalScroll(offset, offset + viewport, extent, extent + childLength);

            // Clips the child span to the new view and subtracts the starting offset again. For
            // example, offset 100, viewport 400 and Y 450 with height 100 give content 550 to 650,
            // a new offset of 250, length 100 and Y 450.
            double maxLocation = Math.Max(extent, visibleRectOffset);
            childLength = Math.Max(Math.Min(childLength + extent, visibleRectOffset + viewport) - maxLocation, 0.0);
            extent = maxLocation;
            extent -= offset;

            //assign to the vars 
            if (isHorizontal)
            {
                newOffset.X = visibleRectOffset;
                newRect.X = extent;
                newRect.Width = childLength;
            }
            else
            {
                newOffset.Y = visibleRectOffset;
                newRect.Y = extent;
                newRect.Height = childLength;
            }
        }

        private int GetGeneratedIndex(int childIndex)
        {
            // A position with offset 0 at childIndex refers to that realized child, so this yields
            // its item index.
            return this.ItemContainerGenerator.IndexFromGeneratorPosition(new GeneratorPosition(childIndex, 0));
        }

        Point IPanelKeyboardHelper.GetOffsets(int index)
        {
            // Returns the current offsets unchanged for an index outside the tree or an item that
            // passes the viewport check.
            if (index < 0 || index >= this.indexTree.Count || this.IsInTheViewport(index))
            {
                return new Point(HorizontalOffset, VerticalOffset);
            }

            // Sums the heights of the items before the index to get its top. If the item would end
            // below the viewport, it is aligned to the bottom. For example, height 50, index 10,
            // offset 0 and viewport 300 give 550 - 300 = 250.
            var headerOffset = indexTree.Take(index).Sum();
            if(headerOffset + indexTree[index] > this.VerticalOffset + this.ViewportHeight)
            {
                return new Point(HorizontalOffset, headerOffset - ViewportHeight + indexTree[index]);
            }

            // Otherwise the item is aligned to the top of the viewport.
            return new Point(HorizontalOffset, headerOffset);
        }

        int IPanelKeyboardHelper.GetPageUpIndex(int fromIndex)
        {
            var isInTheViewport = this.IsInTheViewport(fromIndex);
            // When the item and its predecessor both pass the viewport check, the result is the
            // offset divided by this item's height, plus one. For example, offset 120 and height
            // 40 give 4, and offset 0 gives 0.
            if (isInTheViewport && fromIndex > 0 && this.IsInTheViewport(fromIndex - 1))
            {
                return this.VerticalOffset == 0.0 ? 0 : (int)(this.VerticalOffset / indexTree[fromIndex]) + 1;
            }

            // Otherwise the result comes from walking up by one viewport of height.
            return this.GetItemsCountStep(fromIndex, false);
        }

        int IPanelKeyboardHelper.GetPageDownIndex(int fromIndex)
        {
            var isInTheViewport = this.IsInTheViewport(fromIndex);
            if (isInTheViewport && fromIndex < indexTree.Count - 1 && this.IsInTheViewport(fromIndex + 1))
            {
                // Divides the viewport bottom by this item's height and subtracts one. For
                // example, offset 120, viewport 400 and height 40 give 520 / 40 - 1 = 12.
                var val = (int)((this.VerticalOffset + this.ViewportHeight) / indexTree[fromIndex]) - 1;
                return val;
            }

            // Otherwise the result comes from walking down by one viewport of height.
            return this.GetItemsCountStep(fromIndex, true);
        }

        double IPanelKeyboardHelper.GetHorizontalOffsetForTouch()
        {
            return this.HorizontalOffset;
        }

        double IPanelKeyboardHelper.GetVerticalOffsetForTouch()
        {
            return this.VerticalOffset;
        }

        private int GetItemsCountStep(int fromIndex, bool isDownDirection)
        {
            // Adds heights starting at fromIndex until they reach the viewport height and returns
            // the index where that happens. For example, heights 100 and viewport 300 from index 2
            // going down return 4.
            double sum = 0;

            if (isDownDirection)
            {
                for (int i = fromIndex; i < this.indexTree.Count; i++)
                {
                    sum += this.indexTree[i];

                    if (sum >= this.ViewportHeight)
                    {
                        return i;
                    }
                }

                // If the rest of the list is shorter than a viewport, the last index is returned.
                return this.indexTree.Count - 1;
            }

            // The upward walk stops before item 0 and returns 0 when a viewport of height is not
            // reached; for example, from 10 with heights 100 it returns 8.
            for (int i = fromIndex; i > 0; i--)
            {
                sum += this.indexTree[i];

                if (sum >= this.ViewportHeight)
                {
                    return i;
                }
            }

            return 0;
        }

        private bool IsInTheViewport(int index)
        {
            // Estimates the item's top as its index times its own height and tests whether it lies
            // fully within the viewport. For example, index 3 with height 40 starts at 120; with
            // offset 100 and viewport 200 it passes.
            var start = index * indexTree[index];
            return start >= this.VerticalOffset && indexTree[index] + start <= this.VerticalOffset + this.ViewportHeight;
        }

        #endregion

        #region ScrollData

        /// <summary>
        /// All information about scrolling that ScrollViewer consolidates into one place.
        /// </summary>
        private class ScrollData
        {
            #region Private Fields
            private bool allowHorizontal;
            private bool allowVertical;
            private Vector offset;
            /// <summary>
            /// Offset holds the requested scroll position, while ComputedOffset holds the coerced
            /// value from the last measure that arrange and the getters use.
            /// </summary>
            private Vector computedOffset;
            private Size viewport;
            private Size extent;
            private ScrollViewer scrollOwner;
            #endregion

            #region Public Properties

            /// <summary>
            /// AllowHorizontal
            /// </summary>
            internal bool AllowHorizontal
            {
                get { return this.allowHorizontal; }
                set
                {
                    if (this.allowHorizontal != value)
                    {
                        this.allowHorizontal = value;
                    }
                }
            }

            /// <summary>
            /// AllowVertical
            /// </summary>
            internal bool AllowVertical
            {
                get { return this.allowVertical; }
                set
                {
                    if (this.allowVertical != value)
                    {
                        this.allowVertical = value;
                    }
                }
            }

            /// <summary>
            /// Offset
            /// </summary>
            internal Vector Offset
            {
                get { return this.offset; }
                set
                {
                    if (this.offset != value)
                    {
                        this.offset = value;
                    }
                }
            }

            /// <summary>
            /// ComputedOffset
            /// </summary>
            internal Vector ComputedOffset
            {
                get { return this.computedOffset; }
                set
                {
                    if (this.computedOffset != value)
                    {
                        this.computedOffset = value;
                    }
                }
            }

            /// <summary>
            /// Viewport
            /// </summary>
            internal Size Viewport
            {
                get { return this.viewport; }
                set
                {
                    if (viewport != value)
                    {
                        this.viewport = value;
                    }
                }
            }

            /// <summary>
            /// Extent
            /// </summary>
            internal Size Extent
            {
                get { return extent; }
                set
                {
                    if (extent != value)
                    {
                        this.extent = value;
                    }
                }
            }

            /// <summary>
            /// ScrollOwner
            /// </summary>
            internal ScrollViewer ScrollOwner
            {
                get { return this.scrollOwner; }
                set
                {
                    if (this.scrollOwner != value)
                    {
                        this.scrollOwner = value;
                    }
                }
            }

            #endregion

            public ScrollData()
            {
                // The computed offset starts at the origin; the setters only store values and
                // raise no notifications.
                this.ComputedOffset = new Vector(0, 0);
            }

            internal void ClearLayout()
            {
                // Resets the requested offset, extent and viewport; the computed offset, scroll
                // permissions and owner keep their values.
                this.Offset = default(Vector);

                // Set _viewport and _extent manually, because we're not actually changing the value, just need to reset prev state.

                var temp = default(Size);
                this.Extent = temp;
                this.Viewport = temp;
            }
        }

        #endregion
    }
}

/*
 * Turns touch gestures on a RadListBox into selection, drag start and scrolling. A tap down
 * selects the item under the finger and records the position, a move while that position is set
 * starts the item's drag initializer, and tap up clears it. Swipes and inertia share the same
 * scroll methods, which decide on each call whether to scroll by items or by pixels from the
 * current items panel. SwipeStarted seeds the offsets that item-based scrolling builds on, so it
 * has to run before the swipe and inertia calls of a gesture.
 */
using TORBELOR.Windows.Controls.Primitives;
using TORBELOR.Windows.DragDrop;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class ListBoxTouchableElement : TapTouchableElementBase, ISwipeWithInertiaTouchableElement
    {
        /// <summary>
        /// Position of the current tap; default(Point) means no tap is in progress, so TapMove does
        /// nothing after TapUp.
        /// </summary>
        private Point tapPosition;

        /// <summary>
        /// Reset by InitializeScrollingParameters on every scroll call; when true, pixel offsets
        /// are divided by the first item's size to get an offset in items.
        /// </summary>
        private bool shouldScrollByItem;
        /// <summary>
        /// Size of the first child, used as the size of every item when scrolling by items.
        /// </summary>
        private double itemsHeight;
        private double itemsWidth;

        /// <summary>
        /// Running item-based offsets: seeded in SwipeStarted and replaced by each clamped scroll
        /// result, so each later offset in a gesture is added to the previous scroll rather than to
        /// the live ScrollingInfo value.
        /// </summary>
        private double verticalOffset;
        private double horisontalOffset;

        private RadListBox ListBox
        {
            get
            {
                return (RadListBox)this.Owner;
            }
        }

        private Panel ListBoxPanel
        {
            get
            {
                return this.ListBox.GetItemsPanel();
            }
        }

        private IScrollingInfo ScrollingInfo => this.ListBox;

        private IScrollingServiceCore ScrollingService => this.ListBox;

        public ListBoxTouchableElement(object owner) : base(new WeakReference(owner))
        {
        }

        public bool CanSwipeHorizontally
        {
            get
            {
                // A horizontal swipe needs the scroll bar not to be Disabled and the offset to be
                // still below the extent width.
                var disable = ScrollViewer.GetHorizontalScrollBarVisibility(this.ListBox) == ScrollBarVisibility.Disabled;
                var canSwipe = this.ScrollingInfo.HorizontalOffset < this.ScrollingInfo.ExtentWidth;
                return !disable && canSwipe;
            }
        }

        public bool CanSwipeVertically
        {
            get
            {
                var disable = ScrollViewer.GetVerticalScrollBarVisibility(this.ListBox) == ScrollBarVisibility.Disabled;
                var canSwipe = this.ScrollingInfo.VerticalOffset < this.ScrollingInfo.ExtentHeight;
                return !disable && canSwipe;
            }
        }

        public override bool CanTap
        {
            get
            {
                return true;
            }
        }

        public override bool CanTapAndMove
        {
            get
            {
                return this.ListBox.DragDropBehavior != null;
            }
        }

        public override void TapDown(TapDownArguments args)
        {
            this.tapPosition = args.Position;

            // Only the first RadListBoxItem found under the touch point is used; touching empty
            // space selects nothing but still records the position for TapMove.
            var element = this.ListBox
                .GetElementsInHostCoordinates<RadListBoxItem>(args.Position)
                .FirstOrDefault();

            if (element != null)
            {
                element.SelectionHelper.UpdateSelectionOnUserInteraction(element, SelectionMouseState.Left);
                // Raised only when an item was hit, after its selection has been updated.
                element.RaiseEvent(new RadRoutedEventArgs(RadListBox.SelectionChangedWithClickEvent));
            }
        }

        public override void TapMove(TapMoveArguments args)
        {
            // Ignores moves that do not follow a TapDown, because TapUp resets the position to
            // default.
            if (this.tapPosition != default(Point))
            {
                var element = this.ListBox.GetElementsInHostCoordinates<RadListBoxItem>(args.Position).FirstOrDefault();
                if (element != null)
                {
                    // A drag starts only when the item under the current point has a drag
                    // initializer; CanTapAndMove already requires a DragDropBehavior on the list.
                    var dragInitializer = DragDropManager.GetDragInitializer(element);
                    if (dragInitializer != null)
                    {
                        dragInitializer.StartDrag();
                    }
                }
            }
        }

        public override void TapUp(TapUpArguments args)
        {
            this.tapPosition = default(Point);
        }

        public void HorizontalInertia(InertiaArguments args)
        {
            this.ScrollHorisontal(args.Offset);
        }

        public void VerticalInertia(InertiaArguments args)
        {
            this.ScrollVertical(args.Offset);
        }

        public void SwipeStarted(SwipeStartedArguments args)
        {
            this.verticalOffset = this.ScrollingInfo.VerticalOffset;
            this.horisontalOffset = this.ScrollingInfo.HorizontalOffset;
        }

        public void SwipeFinished(SwipeFinishedArguments args)
        {
        }

        public void HorizontalSwipe(SwipeArguments args)
        {
            this.ScrollHorisontal(args.Offset);
        }

        public void VerticalSwipe(SwipeArguments args)
        {
            this.ScrollVertical(args.Offset);
        }

        /// <summary>
        /// Picks Vertical when the vertical distance is at least the horizontal one, so an exact
        /// diagonal such as (0,0) to (30,30) counts as vertical.
        /// </summary>
        private static Orientation CalculateScrollingOrientation(Point startPoint, Point endPoint)
        {
            var yOffset = Math.Abs(startPoint.Y - endPoint.Y);
            var xOffset = Math.Abs(startPoint.X - endPoint.X);

            return yOffset >= xOffset
                ? Orientation.Vertical
                : Orientation.Horizontal;
        }

        private void ScrollHorisontal(double offset)
        {
            this.InitializeScrollingParameters();

            if (this.shouldScrollByItem)
            {
                double scroll;
                // Example: an offset of 90 px with 30 px wide items and a stored offset of 2 gives
                // 2 + 3 = 5 items, which is then clamped to the range 0 to ExtentWidth.
                var result = Math.Round(offset / this.itemsWidth, 4) + this.horisontalOffset;
                scroll = Math.Min(this.ScrollingInfo.ExtentWidth, result);
                scroll = Math.Max(0, scroll);

                this.ScrollingService.ScrollHorizontal(scroll);
                this.horisontalOffset = scroll;
            }
            else
            {
                // Pixel mode adds the offset to the live HorizontalOffset and does not use the
                // offset captured in SwipeStarted.
                this.ListBox.ScrollViewer.ScrollToHorizontalOffset(this.ScrollingInfo.HorizontalOffset + offset);
            }
        }

        private void ScrollVertical(double offset)
        {
            this.InitializeScrollingParameters();

            if (this.shouldScrollByItem)
            {
                double scroll;
                // Same item-unit conversion as the horizontal case, rounded to four decimals and
                // clamped to the range 0 to ExtentHeight.
                var result = Math.Round(offset / this.itemsHeight, 4) + this.verticalOffset;

                scroll = Math.Min(this.ScrollingInfo.ExtentHeight, result);
                scroll = Math.Max(0, scroll);

                this.ScrollingService.ScrollVertical(scroll);
                this.verticalOffset = scroll;
            }
            else
            {
                this.ListBox.ScrollViewer.ScrollToVerticalOffset(this.ScrollingInfo.VerticalOffset + offset);
            }
        }

        private void InitializeScrollingParameters()
        {
            // A VirtualizingStackPanel always scrolls by items; a plain StackPanel does so only
            // when the ScrollViewer has CanContentScroll set, where offsets are counted in items.
            if (this.ListBoxPanel is VirtualizingStackPanel)
            {
                this.shouldScrollByItem = true;
                this.GetItemsSize();
            }
            else
            {
                this.shouldScrollByItem = false;

                if (this.ListBox.ScrollViewer != null &&
                    this.ListBox.ScrollViewer.CanContentScroll &&
                    this.ListBoxPanel is StackPanel)
                {
                    this.shouldScrollByItem = true;
                    this.GetItemsSize();
                }
            }
        }

        private void GetItemsSize()
        {
            // Both checks read the first child's desired size, and they do so again on every
            // scroll call, so a change in item size is picked up by the next swipe or inertia
            // step.
            if (this.ListBoxPanel is VirtualizingStackPanel)
            {
                this.itemsHeight = ((IPanelHelper)this.ListBox.PanelHelper).DesiredSizeAt(0).Height;
                this.itemsWidth = ((IPanelHelper)this.ListBox.PanelHelper).DesiredSizeAt(0).Width;
            }

            if (this.ListBox.ScrollViewer.CanContentScroll)
            {
                this.itemsHeight = ((IPanelHelper)this.ListBox.PanelHelper).DesiredSizeAt(0).Height;
                this.itemsWidth = ((IPanelHelper)this.ListBox.PanelHelper).DesiredSizeAt(0).Width;
            }
        }
    }
}

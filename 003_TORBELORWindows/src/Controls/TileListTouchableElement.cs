/*
 * Gives a tile list's ScrollViewer touch behavior. Taps select tiles and finish tile drags,
 * horizontal swipes scroll the viewer, and vertical swipes on a tile first nudge it and, past a
 * threshold, start a reorder drag-drop. A swipe runs from SwipeStarted, which records the tile
 * under the finger, through HorizontalSwipe or VerticalSwipe, to SwipeFinished, which resets the
 * tile and may start inertia. Horizontal moves feed a velocity estimate, and inertia then scrolls
 * on a DispatcherTimer with a decaying step until the step is small or a new touch cancels it.
 */
using System;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using TORBELOR.Windows.DragDrop;
using TORBELOR.Windows.Input.Touch;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Controls
{
    internal class TileListTouchableElement : ITapTouchableElement, ISwipeTouchableElement
    {
        /// <summary>
        /// The owner is held weakly, so Owner returns null once the ScrollViewer has been
        /// collected.
        /// </summary>
        private WeakReference ownerRef;
        private Point lastTouchPoint;
        private Point? initialSwipePoint;

        public UIElement Owner
        {
            get
            {
                return ownerRef.Target as UIElement;
            }

            set
            {
                if (ownerRef == null)
                {
                    ownerRef = new WeakReference(value);
                }
                else
                {
                    ownerRef.Target = value;
                }
            }
        }

        public string Name
        {
            get { return (Owner as FrameworkElement).Name; }
        }

        public bool CanTap
        {
            get { return true; }
        }

        public bool CanTapAndMove
        {
            get { return true; }
        }

        /// <summary>
        /// Running sum of vertical swipe offsets; it is reset by every horizontal swipe or inertia
        /// step and at the end of the swipe.
        /// </summary>
        private double acumulatedVerticalSwipeDistance = 0;
        /// <summary>
        /// The tile moves half the swiped distance with the opposite sign, so a 40-unit swipe
        /// shifts it by -20.
        /// </summary>
        private readonly double verticalSwipeResistanceFactor = 0.5;

        /// <summary>
        /// Inertia timer period in milliseconds, so steps come about 20 ms apart.
        /// </summary>
        public const double TouchScrollInterval = 20;

        private const double SwipeTreshold = 10d;

        /// <summary>
        /// Vertical distance beyond which nudging stops and a touch drag starts.
        /// </summary>
        private readonly double verticalSwipeDragTreshold = 150d;
        private readonly DispatcherTimer horizontalInertiaTimer;

        private const double InertiaThreshold = 0.1d;

        private const double InertiaTimeInterval = 100d;

        /// <summary>
        /// Turns velocity in pixels per millisecond into a per-tick scroll step; TimeScale is the
        /// decay constant in milliseconds.
        /// </summary>
        private const int Speedfactor = 30;

        private const int TimeScale = 600;

        /// <summary>
        /// Inertia stops once a step's magnitude falls to 3 or below.
        /// </summary>
        private const double MinDistance = 3.0d;

        private double horizontalVelocity = 0.0d;
        private Point initialVelocityTouchPoint;

        private DateTime previousVelocityMeasure;
        private DateTime swipeFinishTime;
        private DateTime lastSwipeTime;
        /// <summary>
        /// Set by a vertical nudge on a tile and cleared in OnSwipeFinished; while it is set,
        /// horizontal swipes and inertia do not scroll.
        /// </summary>
        private bool isVerticallySwiping;

        /// <summary>
        /// Initializes a new instance of the TileListTouchableElement class.
        /// </summary>
        /// <param name="owner">The owner ScrollViewer.</param>
        public TileListTouchableElement(ScrollViewer owner)
        {
            Owner = owner;
            // This handler removes itself after the first layout pass, when scroll bars from the
            // template can be found.
            owner.LayoutUpdated += new EventHandler(TileListTouchableElement_LayoutUpdated);

            this.horizontalInertiaTimer = new DispatcherTimer();
            this.horizontalInertiaTimer.Tick += new EventHandler(this.HorizontalInertiaTimer_Tick);
            this.horizontalInertiaTimer.Interval = TimeSpan.FromMilliseconds(TouchScrollInterval);

            owner.Unloaded += new RoutedEventHandler(TileListTouchableElement_Unloaded);
            // Any new touch stops running inertia before swipe handling begins.
            owner.PreviewTouchDown += new EventHandler<TouchEventArgs>(OwnerTouchDown);
        }

        private void OwnerTouchDown(object sender, TouchEventArgs e)
        {
            CancelSwipe();
        }

        /// <summary>
        /// Removing a newly created delegate works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        private void TileListTouchableElement_Unloaded(object sender, RoutedEventArgs e)
        {
            (Owner as FrameworkElement).PreviewTouchDown -= new EventHandler<TouchEventArgs>(OwnerTouchDown);
        }

        private void TileListTouchableElement_LayoutUpdated(object sender, EventArgs e)
        {
            (Owner as FrameworkElement).LayoutUpdated -= new EventHandler(TileListTouchableElement_LayoutUpdated);

            // Scroll bars are made invisible to touch hit testing, which leaves scrolling to the
            // swipe handlers.
            foreach (var child in Owner.ChildrenOfType<ScrollBar>())
            {
                TouchManager.SetIsTouchHitTestVisible(child, false);
            }
        }

        /// <summary>
        /// Scrolls the horizontal offset of the owner ScrollViewer to a specific offset.
        /// </summary>
        /// <param name="offset">The horizontal offset to scroll to.</param>
        public void ScrollToHorizontalOffset(double offset)
        {
            ScrollViewer scrollViewer = this.Owner as ScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(offset);
            }
        }

        public double HorizontalOffset
        {
            get
            {
                // The direct cast requires the owner to be a ScrollViewer; the property reports 0
                // once the owner is gone.
                return this.Owner == null ? 0 : ((ScrollViewer)this.Owner).HorizontalOffset;
            }
        }

        public void TapDown(TapDownArguments args)
        {
            TapDown(args.Position);
            // Selection runs first, then any running inertia is stopped.
            CancelSwipe();
        }

        public void TapMove(TapMoveArguments args)
        {
            TapMove();
        }

        public void TapUp(TapUpArguments args)
        {
            TapUp(args.Position);
        }
        public void TapDown(Point position)
        {
            Tile tile = GetTileAtPoint(position);
            if (tile != null)
            {
                RadTileList owner = tile.ParentOfType<RadTileList>();
                if (owner != null)
                {
                    // Tap selection applies only when the enclosing RadTileList allows user
                    // selection; taps that miss a tile do nothing here.
                    if (owner.CanUserSelect)
                    {
                        RadTileList.OnTileTap(tile);
                    }
                }
            }
        }

        public void TapMove()
        {
        }

        public void TapUp(Point position)
        {
            // A tap-up ends an active drag with the owner as source. A tile panel whose drag had
            // left it then gets its dragged tile restored and the flag cleared.
            if (DragDropManager.DragOperation != null)
            {
                DragDropManager.DragOperation.DragSourceTapUp(position, Owner);
            }

            var listPanel = Owner.ChildrenOfType<TileListPanel>().FirstOrDefault();
            if (listPanel != null)
            {
                if (listPanel.DragLeft)
                {
                    listPanel.DragLeft = false;
                    listPanel.RestoreDraggedTile();
                }
            }
        }

        internal void OnVerticalSwipe(double verticalDistance)
        {
            // Vertical swipes that began off a tile are ignored and leave horizontal scrolling
            // enabled.
            if (this.CurrentlySwipedTile == null)
            {
                return;
            }

            this.isVerticallySwiping = true;

            // For example, an accumulated 40 translates the tile by Y -20, while -160 exceeds 150
            // and starts a drag, leaving the last nudge transform in place until the swipe ends.
            if (Math.Abs(verticalDistance) > verticalSwipeDragTreshold)
            {
                CommenceTileTouchDrag();
            }
            else
            {
                TranslateTransform translationOffset = new TranslateTransform();
                translationOffset.X = 0;
                translationOffset.Y = -verticalDistance*verticalSwipeResistanceFactor;

                this.CurrentlySwipedTile.RenderTransform = translationOffset;
            }
        }

        private void CommenceTileTouchDrag()
        {
            // No drag starts when reordering is off; later calls in the same swipe do nothing
            // while a drag is reported in progress.
            if (Owner.ParentOfType<RadTileList>().TileReorderMode == TileReorderMode.None)
            {
                return;
            }

            if (!DragDropManager.IsDragInProgress)
            {
                TileListPanel tileListPanel = Owner.ChildrenOfType<TileListPanel>().FirstOrDefault();
                if (tileListPanel != null)
                {
                    tileListPanel.DraggedTile = CurrentlySwipedTile;

                    var visualClone = tileListPanel.StartDragForATile();
                    ImageBrush draggedTile = visualClone;
                    // The drag visual is a 60% opaque copy of the tile at its rendered size. It is
                    // offset by half its width and height so it sits centered under the finger.
                    Grid dragVisual = new Grid()
                                {
                                   Opacity = 0.6,
                                   Background = draggedTile,
                                   Height = tileListPanel.DraggedTile.ActualHeight,
                                   Width = tileListPanel.DraggedTile.ActualWidth
                                };

                    // Marked as a touch drag before DoDragDrop, so the drag manager sees the flag
                    // from the start.
                    DragDropManager.IsInTouchDrag = true;

                    DragDropManager.DoDragDrop(this.Owner, string.Empty, DragDropEffects.Move, DragDropKeyStates.None, dragVisual, new Point(), new Point(-tileListPanel.DraggedTile.ActualWidth/2, -tileListPanel.DraggedTile.ActualHeight/2));
                }
            }
        }

        public Tile CurrentlySwipedTile { get; set; }

        internal void OnSwipeStarted(Point? startPoint)
        {
            // Only called with a value; the tile is null when the start point misses every tile.
            this.CurrentlySwipedTile = this.GetTileAtPoint(startPoint.Value);
        }

        /// <summary>
        /// Hit-tests in the owner's host coordinates and takes the first Tile found, or null.
        /// </summary>
        private Tile GetTileAtPoint(Point position)
        {
            return this.Owner.GetElementsInHostCoordinates<Tile>(position).FirstOrDefault();
        }

        internal void OnSwipeFinished()
        {
            // Clearing RenderTransform drops any nudge, so the tile returns to its layout
            // position.
            if (this.CurrentlySwipedTile != null)
            {
                this.CurrentlySwipedTile.RenderTransform = null;
            }

            this.CurrentlySwipedTile = null;

            isVerticallySwiping = false;
        }

        public bool IsTouchInside(Point position)
        {
            return true;
        }

        protected Point? LastTouchPoint
        {
            get
            {
                return lastTouchPoint;
            }
        }

        public bool CanSwipeHorizontally
        {
            get { return true; }
        }

        public bool CanSwipeVertically
        {
            get { return true; }
        }

        public void SwipeStarted(SwipeStartedArguments args)
        {
            // Only the first start of a swipe is recorded, and none while a drag is running;
            // SwipeFinished clears initialSwipePoint for the next swipe.
            if (!this.initialSwipePoint.HasValue && !DragDropManager.IsDragInProgress)
            {
                lastTouchPoint = args.Position;
                this.initialSwipePoint = lastTouchPoint;
                this.OnSwipeStarted(this.initialSwipePoint);
            }
        }

        public void HorizontalSwipe(SwipeArguments args)
        {
            if (!isVerticallySwiping)
            {
                // Positive offsets increase HorizontalOffset, and each horizontal step also feeds
                // the velocity estimate used for inertia.
                this.ScrollToHorizontalOffset(this.HorizontalOffset + args.Offset);
                acumulatedVerticalSwipeDistance = 0;

                SwipeProgress(args.Position);
            }
        }

        public void HorizontalInertia(InertiaArguments args)
        {
            if (!isVerticallySwiping)
            {
                this.ScrollToHorizontalOffset(this.HorizontalOffset + args.Offset);
                acumulatedVerticalSwipeDistance = 0;
            }
        }

        public void VerticalSwipe(SwipeArguments args)
        {
            // Small vertical moves are buffered until their sum passes 10, so slight wobble during
            // a horizontal gesture does not nudge a tile.
            acumulatedVerticalSwipeDistance += args.Offset;

            if (Math.Abs(acumulatedVerticalSwipeDistance) > SwipeTreshold)
            {
                OnVerticalSwipe(acumulatedVerticalSwipeDistance);

                // During a drag, each vertical move is forwarded so the drag visual follows the
                // finger.
                if (ApplicationHelper.RootVisual != null && DragDropManager.DragOperation != null)
                {
                    DragDropManager.DragOperation.DragSourceTapMove(args.Position, CurrentlySwipedTile);
                }
            }
        }

        public void SwipeFinished(SwipeFinishedArguments args)
        {
            acumulatedVerticalSwipeDistance = 0;
            // Captured before OnSwipeFinished clears it, so the drag operation still receives the
            // tile that was dragged.
            Tile swipedTile = CurrentlySwipedTile;
            OnSwipeFinished();
            this.initialSwipePoint = null;
            this.NonInertiaSwipeFinished();
            if (ApplicationHelper.RootVisual != null && DragDropManager.DragOperation != null)
            {
                DragDropManager.DragOperation.DragSourceTapUp(args.Position, swipedTile);
            }
        }

        protected void SwipeProgress(Point point)
        {
            this.lastSwipeTime = DateTime.Now;

            this.CalculateVelocity(point);
        }

        public void NonInertiaSwipeFinished()
        {
            this.swipeFinishTime = DateTime.Now;

            // Inertia starts only if the last horizontal move came less than 100 ms before
            // lift-off, the speed exceeds 0.1 px/ms and no inertia is already running. Pausing
            // before lifting therefore ends the scroll without coasting.
            if ((this.swipeFinishTime - this.lastSwipeTime).TotalMilliseconds < TileListTouchableElement.InertiaTimeInterval && this.CanSwipeHorizontally && Math.Abs(this.horizontalVelocity) > TileListTouchableElement.InertiaThreshold && !this.horizontalInertiaTimer.IsEnabled)
            {
                this.horizontalInertiaTimer.Start();
            }
        }

        private void CalculateVelocity(Point point)
        {
            Point speedMeasure;

            if (this.LastTouchPoint.HasValue)
            {
                speedMeasure = TouchHandler.SubstractPoints(this.LastTouchPoint.Value, point);
            }
            else
            {
                speedMeasure = new Point(0.0d, 0.0d);
            }

            if (double.IsNaN(speedMeasure.X))
            {
                speedMeasure.X = 0.0d;
            }

            if (double.IsNaN(speedMeasure.Y))
            {
                speedMeasure.Y = 0.0d;
            }

            // On the first call previousVelocityMeasure is default(DateTime), so the elapsed time
            // is huge, the velocity is near zero, and the branch below sets the baseline.
            TimeSpan timeElapsedFromPreviousMeasure = DateTime.Now - this.previousVelocityMeasure;

            // Two measurements at the same instant are skipped so the division below never divides
            // by zero.
            if (timeElapsedFromPreviousMeasure.TotalMilliseconds == 0.0d)
            {
                return;
            }

            TimeSpan velocityCalculationInterval = TimeSpan.FromMilliseconds(TileListTouchableElement.InertiaTimeInterval);

            // Velocity is baseline X minus current X per millisecond. A baseline of 300 set 50 ms
            // ago and a current X of 200 give 2 px/ms, which scrolls toward larger offsets.
            this.horizontalVelocity = (initialVelocityTouchPoint.X - point.X) / timeElapsedFromPreviousMeasure.TotalMilliseconds;

            // The baseline moves after more than 100 ms, or when the movement sign disagrees with
            // the velocity sign, so the estimate reflects only recent motion in one direction.
            if (timeElapsedFromPreviousMeasure > velocityCalculationInterval || (this.horizontalVelocity != 0 && Math.Sign(speedMeasure.X) != Math.Sign(this.horizontalVelocity)))
            {
                this.initialVelocityTouchPoint = point;
                this.previousVelocityMeasure = DateTime.Now;
            }
        }

        private void HorizontalInertiaTimer_Tick(object sender, EventArgs e)
        {
            double horizontalInertiaOffset = 0.0d;
            // Decay factor exp(-t/600), with t measured from lift-off: 1 at once and about 0.37
            // after 600 ms.
            double tick = Math.Exp(-(DateTime.Now - this.swipeFinishTime).TotalMilliseconds / (double)TileListTouchableElement.TimeScale);
            if (Math.Abs(this.horizontalVelocity) > TileListTouchableElement.InertiaThreshold)
            {
                // For example, a velocity of 2 gives a first step of 60 and about 22 after 600 ms.
                // Steps fall to 3 or below after roughly 1.8 s, when the timer stops.
                horizontalInertiaOffset = this.horizontalVelocity * TileListTouchableElement.Speedfactor * tick;
            }

            bool stopTimerAndCancelInertia = false;

            if (Math.Abs(horizontalInertiaOffset) > TileListTouchableElement.MinDistance)
            {
                InertiaArguments inertiaArguments = new InertiaArguments(horizontalInertiaOffset);
                this.HorizontalInertia(inertiaArguments);
                // The arguments' CancelInertia flag can also stop the timer after a step.
                stopTimerAndCancelInertia = inertiaArguments.CancelInertia;
            }
            else
            {
                stopTimerAndCancelInertia = true;
            }

            if (stopTimerAndCancelInertia)
            {
                this.horizontalInertiaTimer.Stop();
            }
        }

        protected void CancelSwipe()
        {
            // Only the timer is stopped; velocity and timestamps remain and are recomputed on the
            // next swipe.
            if (this.horizontalInertiaTimer.IsEnabled)
            {
                this.horizontalInertiaTimer.Stop();
            }
        }
    }
}

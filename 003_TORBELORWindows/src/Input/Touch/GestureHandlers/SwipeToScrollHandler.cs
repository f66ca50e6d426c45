/*
 * Turns finger movement into batched scroll requests on a swipe-capable element. SwipeStarted
 * records the start point and tells the element; each Swipe adds the movement since the last
 * accepted point to running horizontal and vertical totals, and a 20 ms timer then flushes those
 * totals as one HorizontalSwipe or VerticalSwipe per axis. SwipeFinished and CancelSwipe flush
 * whatever is pending before sending SwipeFinished and forgetting the last point. Subclasses hook
 * in through SwipeOverride, SwipeDistanceChanged and CancelSwipeOverride.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers {
    internal class SwipeToScrollHandler : ISwipeGestureHandler {
        /// <summary>
        /// Also the tick interval of the inertia subclass's timers.
        /// </summary>
        public const double TouchScrollInterval = 20;
        private const double SwipeTreshold = 10;
        private readonly ISwipeTouchableElement touchableElement;
        private readonly DispatcherTimer swipeTimer;
        private Point? lastTouchPoint;
        private double horizontalOffset;
        private double verticalOffset;

        public SwipeToScrollHandler(ISwipeTouchableElement touchableElement) {
            this.touchableElement = touchableElement;
            this.swipeTimer = new DispatcherTimer();
            this.swipeTimer.Interval = TimeSpan.FromMilliseconds(TouchScrollInterval);
            this.swipeTimer.Tick += new EventHandler(SwipeTimer_Tick);
        }

        protected Point? LastTouchPoint {
            get { return this.lastTouchPoint; }
        }

        public ISwipeTouchableElement TouchableElement {
            get { return this.touchableElement; }
        }

        protected bool CanSwipeHorizontally {
            get { return this.touchableElement.CanSwipeHorizontally; }
        }

        protected bool CanSwipeVertically {
            get { return this.touchableElement.CanSwipeVertically; }
        }

        public virtual void SwipeStarted(System.Windows.Point position) {
            this.lastTouchPoint = position;
            this.touchableElement.SwipeStarted(new SwipeStartedArguments(position));
        }

        public virtual void Swipe(Point point) {
            // Moves under 10 on both axes are dropped without updating the last point, so a slow
            // drag builds up until it crosses the threshold; SwipeStarted must have run first, or
            // reading Value throws.
            if (Math.Abs(this.lastTouchPoint.Value.X - point.X) < SwipeTreshold && Math.Abs(this.lastTouchPoint.Value.Y - point.Y) < SwipeTreshold) {
                return;
            }

            Point swipeOffset = TouchHandler.SubstractPoints(this.lastTouchPoint.Value, point);
            this.SwipeDistanceChanged(swipeOffset.X, swipeOffset.Y);
            // Runs before the last point is updated, so overrides still see the previous point
            // through LastTouchPoint.
            this.SwipeOverride(point);
            this.lastTouchPoint = point;
        }

        public virtual bool CancelSwipe() {
            // True from the override means the subclass had motion to stop; a pending flush also
            // counts, and in either case the element is told the swipe finished.
            bool result = this.CancelSwipeOverride();
            if (this.swipeTimer.IsEnabled) {
                this.swipeTimer.Stop();
                this.Swipe();
                result = true;
            }
            if (result) {
                this.FinishSwipe();
            }
            return result;
        }

        public virtual void SwipeFinished(Point point) {
            if (this.swipeTimer.IsEnabled) {
                this.swipeTimer.Stop();
                this.Swipe();
            }
            this.FinishSwipe();
        }

        protected virtual bool CancelSwipeOverride() {
            return false;
        }

        protected virtual void SwipeOverride(Point point) {
        }

        protected virtual void SwipeDistanceChanged(double horizontalOffset, double verticalOffset) {
            this.horizontalOffset += horizontalOffset;
            this.verticalOffset += verticalOffset;
            // A running timer is not restarted, so every move inside one 20 ms window goes out in
            // a single call.
            if (!this.swipeTimer.IsEnabled) {
                this.swipeTimer.Start();
            }
        }

        private void Swipe() {
            // A total on an axis that cannot swipe is discarded by the reset below.
            if (this.CanSwipeHorizontally && this.horizontalOffset != 0) {
                this.touchableElement.HorizontalSwipe(new SwipeArguments(this.horizontalOffset) { Position = this.LastTouchPoint ?? new Point() });
            }
            if (this.CanSwipeVertically && this.verticalOffset != 0) {
                this.touchableElement.VerticalSwipe(new SwipeArguments(this.verticalOffset) { Position = this.LastTouchPoint ?? new Point() });
            }
            this.horizontalOffset = 0;
            this.verticalOffset = 0;
        }

        private void FinishSwipe() {
            this.touchableElement.SwipeFinished(new SwipeFinishedArguments() { Position = this.LastTouchPoint ?? new Point() });
            this.lastTouchPoint = null;
        }

        private void SwipeTimer_Tick(object sender, EventArgs e) {
            this.swipeTimer.Stop();
            this.Swipe();
        }
    }
}

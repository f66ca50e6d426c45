/*
 * Adds momentum to swipe scrolling: while the finger moves it estimates a velocity in pixels per
 * millisecond, and when the finger lifts soon after its last move it keeps scrolling each allowed
 * axis on its own 20 ms timer with a distance that fades exponentially. The element receives these
 * steps through HorizontalInertia and VerticalInertia and can stop an axis with CancelInertia. The
 * base class's finish is held back until both inertia timers have stopped, and CancelSwipe stops
 * them early.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers {
    internal class SwipeToScrollWithInertiaHandler : SwipeToScrollHandler {
        /// <summary>
        /// Velocities at or below 0.1 pixels per millisecond start no inertia.
        /// </summary>
        private const double InertiaThreshold = 0.1;
        /// <summary>
        /// Milliseconds: the longest pause between the last move and the lift that still allows
        /// inertia, and the age after which the velocity reference point is replaced.
        /// </summary>
        private const double InertiaTimeInterval = 100;
        /// <summary>
        /// Each tick moves velocity times 30, shrunk by e to the power of minus the milliseconds
        /// since lift over 600.
        /// </summary>
        private const int Speedfactor = 30;
        private const int TimeScale = 600;
        private const double MinDistance = 3.0;
        private readonly ISwipeWithInertiaTouchableElement touchableElement;
        private readonly DispatcherTimer horizontalInertiaTimer;
        private readonly DispatcherTimer verticalInertiaTimer;
        private double horizontalVelocity;
        private double verticalVelocity;
        private Point initialVelocityTouchPoint;
        private DateTime previousVelocityMeasure;
        private DateTime swipeFinishTime;
        private DateTime lastSwipeTime;
        private Point swipeFinishPoint;

        public SwipeToScrollWithInertiaHandler(ISwipeWithInertiaTouchableElement touchableElement)
            : base(touchableElement) {
            this.touchableElement = touchableElement;
            this.horizontalInertiaTimer = new DispatcherTimer();
            this.horizontalInertiaTimer.Tick += new EventHandler(HorizontalInertiaTimer_Tick);
            this.horizontalInertiaTimer.Interval = TimeSpan.FromMilliseconds(TouchScrollInterval);
            this.verticalInertiaTimer = new DispatcherTimer();
            this.verticalInertiaTimer.Tick += new EventHandler(VerticalInertiaTimer_Tick);
            this.verticalInertiaTimer.Interval = TimeSpan.FromMilliseconds(TouchScrollInterval);
        }

        protected override void SwipeOverride(System.Windows.Point point) {
            this.lastSwipeTime = DateTime.Now;
            this.CalculateVelocity(point);
        }

        /// <summary>
        /// Reports true when inertia was running, so the base sends the finish; stopped timers also
        /// keep TryFinishSwipe from running again.
        /// </summary>
        protected override bool CancelSwipeOverride() {
            bool result = false;
            if (this.horizontalInertiaTimer.IsEnabled) {
                this.horizontalInertiaTimer.Stop();
                result = true;
            }
            if (this.verticalInertiaTimer.IsEnabled) {
                this.verticalInertiaTimer.Stop();
                result = true;
            }
            return result;
        }

        public override void SwipeFinished(System.Windows.Point point) {
            bool startInertia = false;
            this.swipeFinishTime = DateTime.Now;
            this.swipeFinishPoint = point;
            // A lift 100 ms or more after the last accepted move means the finger rested, so no
            // inertia starts.
            if ((this.swipeFinishTime - this.lastSwipeTime).TotalMilliseconds < InertiaTimeInterval) {
                if (this.CanSwipeHorizontally && Math.Abs(this.horizontalVelocity) > InertiaThreshold && !this.horizontalInertiaTimer.IsEnabled) {
                    startInertia = true;
                    this.horizontalInertiaTimer.Start();
                }
                if (this.CanSwipeVertically && Math.Abs(this.verticalVelocity) > InertiaThreshold && !this.verticalInertiaTimer.IsEnabled) {
                    startInertia = true;
                    this.verticalInertiaTimer.Start();
                }
            }
            // Without inertia the swipe finishes now; otherwise the inertia ticks finish it
            // through TryFinishSwipe once both axes stop.
            if (!startInertia) {
                base.SwipeFinished(point);
            }
        }

        private void TryFinishSwipe() {
            if (!this.horizontalInertiaTimer.IsEnabled && !this.verticalInertiaTimer.IsEnabled) {
                this.FinishSwipe();
            }
        }

        private void FinishSwipe() {
            base.SwipeFinished(this.swipeFinishPoint);
        }    

        private void CalculateVelocity(Point point) {
            // Movement since the previous accepted point, used only for its direction below; NaN
            // parts count as no movement.
            Point distanceMoved = this.LastTouchPoint.HasValue ? TouchHandler.SubstractPoints(this.LastTouchPoint.Value, point) : new Point(0, 0);
            if (Double.IsNaN(distanceMoved.X)) {
                distanceMoved.X = 0;
            }
            if (Double.IsNaN(distanceMoved.Y)) {
                distanceMoved.Y = 0;
            }
            TimeSpan timeSinceLastPoint = DateTime.Now - this.previousVelocityMeasure;
            // Two moves with the same timestamp would divide by zero, so the earlier velocity is
            // kept.
            if (timeSinceLastPoint.TotalMilliseconds == 0) {
                return;
            }
            var swipeInertiaThreshold = TimeSpan.FromMilliseconds(InertiaTimeInterval);
            // Velocity is the distance from the reference point over the time since it was taken:
            // 60 pixels in 30 ms gives 2 pixels per millisecond.
            this.horizontalVelocity = (this.initialVelocityTouchPoint.X - point.X) / timeSinceLastPoint.TotalMilliseconds;
            this.verticalVelocity = (this.initialVelocityTouchPoint.Y - point.Y) / timeSinceLastPoint.TotalMilliseconds;
            // The reference point restarts when it is older than 100 ms or the latest move points
            // against the velocity, so the velocity reflects only recent motion in one direction;
            // on a handler's first move the time is still DateTime.MinValue, so the reference is
            // set then.
            if (timeSinceLastPoint > swipeInertiaThreshold
                || (this.horizontalVelocity != 0 && Math.Sign(distanceMoved.X) != Math.Sign(this.horizontalVelocity))
                || (this.verticalVelocity != 0 && Math.Sign(distanceMoved.Y) != Math.Sign(this.verticalVelocity))) {
                this.initialVelocityTouchPoint = point;
                this.previousVelocityMeasure = DateTime.Now;
            }
        }

        private void HorizontalInertiaTimer_Tick(object sender, EventArgs e) {
            var distance = 0.0;
            // With velocity 2 the first tick moves about 60; 600 ms after the lift it is about 22,
            // and near 1.8 s it reaches 3 and the axis stops.
            var deltaT = Math.Exp(-((DateTime.Now - this.swipeFinishTime).TotalMilliseconds / TimeScale));
            if (Math.Abs(this.horizontalVelocity) > InertiaThreshold) {
                distance = (this.horizontalVelocity * Speedfactor) * deltaT;
            }

            bool shouldCancelInertia = false;
            if (Math.Abs(distance) > MinDistance) {
                var args = new InertiaArguments(distance);
                this.touchableElement.HorizontalInertia(args);
                // The element may set CancelInertia on the args to stop this axis at once.
                shouldCancelInertia = args.CancelInertia;
            }
            else {
                shouldCancelInertia = true;
            }

            if (shouldCancelInertia) {
                this.horizontalInertiaTimer.Stop();
                // The swipe finish goes out only once the other axis has stopped too.
                this.TryFinishSwipe();
            }
        }

        private void VerticalInertiaTimer_Tick(object sender, EventArgs e) {
            var distance = 0.0;
            var deltaT = Math.Exp(-((DateTime.Now - this.swipeFinishTime).TotalMilliseconds / TimeScale));
            if (Math.Abs(this.verticalVelocity) > InertiaThreshold) {
                distance = (this.verticalVelocity * Speedfactor) * deltaT;
            }

            bool shouldCancelInertia = false;
            if (Math.Abs(distance) > MinDistance) {
                var args = new InertiaArguments(distance);
                this.touchableElement.VerticalInertia(args);
                shouldCancelInertia = args.CancelInertia;
            }
            else {
                shouldCancelInertia = true;
            }

            if (shouldCancelInertia) {
                this.verticalInertiaTimer.Stop();
                this.TryFinishSwipe();
            }
        }
    }
}

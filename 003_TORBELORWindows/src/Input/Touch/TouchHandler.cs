/*
 * Default handler that recognises tap, tap-and-move, swipe and pinch on one element, creating
 * gesture handlers only for the interfaces the element implements. A touch down inside the element
 * always claims the gesture and starts a tap when tapping is allowed. Moves then choose a gesture
 * through touchState and forward positions to the TapGestureHandler, the swipe handler or the
 * pinch handler. The touch up finishes whichever gesture is active and resets to Unknown.
 * TouchInitialized can cancel a running swipe and enter CancelSwipe, so the next move restarts a
 * swipe or pinch instead of tapping.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;
using TORBELOR.Windows.Input.Touch.GestureHandlers;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch
{
    internal class TouchHandler : TouchHandlerBase
    {
        private readonly TapGestureHandler tapHandler;
        /// <summary>
        /// This persists across the calls for one gesture and is reset by RegisterTouchUp and by
        /// the private RegisterTouchDown.
        /// </summary>
        private TouchHandlingStates touchState;

        public TouchHandler(
            TouchHandlersController controller,
            ITouchableElement touchableElement)
            : base(controller, touchableElement)
        {
            if (this.TouchableElement is IPinchTouchableElement)
            {
                this.PinchHandler = new PinchToZoomHandler((IPinchTouchableElement)this.TouchableElement);
            }

            ITapTouchableElement tapControl;

            // The inertia interface is tested first, so an element implementing both swipe
            // interfaces gets the inertia handler.
            if (this.TouchableElement is ISwipeWithInertiaTouchableElement)
            {
                this.SwipeHandler = new SwipeToScrollWithInertiaHandler((ISwipeWithInertiaTouchableElement)this.TouchableElement);
            }
            else if (this.TouchableElement is ISwipeTouchableElement)
            {
                this.SwipeHandler = new SwipeToScrollHandler((ISwipeTouchableElement)this.TouchableElement);
            }

            tapControl = this.TouchableElement as ITapTouchableElement;
            if (tapControl != null)
            {
                this.tapHandler = new TapGestureHandler(tapControl);
            }
        }

        /// <summary>
        /// The supplied handlers are kept only when the element implements the matching interface;
        /// otherwise the property stays null and that gesture is disabled. Here only
        /// ISwipeTouchableElement is tested for swipe.
        /// </summary>
        public TouchHandler(
            TouchHandlersController controller,
            ITouchableElement touchableElement,
            IPinchGestureHandler pinchHandler,
            ISwipeGestureHandler swipeHandler)
            : base(controller, touchableElement)
        {
            if (this.TouchableElement is IPinchTouchableElement)
            {
                this.PinchHandler = pinchHandler;
            }

            if (this.TouchableElement is ISwipeTouchableElement)
            {
                this.SwipeHandler = swipeHandler;
            }

            ITapTouchableElement tapControl = this.TouchableElement as ITapTouchableElement;
            if (tapControl != null)
            {
                this.tapHandler = new TapGestureHandler(tapControl);
            }
        }

        public IPinchGestureHandler PinchHandler { get; set; }

        public ISwipeGestureHandler SwipeHandler { get; set; }

        /// <summary>
        /// The Can* properties return false when a handler is null. The Register helpers are
        /// reached only through these checks or states they lead to, which keeps the null handlers
        /// from being called.
        /// </summary>
        protected bool CanSwipe
        {
            get
            {
                return this.SwipeHandler != null && (this.SwipeHandler.TouchableElement.CanSwipeHorizontally ||
                                                     this.SwipeHandler.TouchableElement.CanSwipeVertically);
            }
        }

        protected bool CanPinch
        {
            get { return this.PinchHandler != null && this.PinchHandler.TouchableElement.CanPinch; }
        }

        protected bool CanTap
        {
            get { return this.tapHandler != null && this.tapHandler.TouchableElement.CanTap; }
        }

        protected bool CanTapAndMove
        {
            get { return this.tapHandler != null && this.tapHandler.TouchableElement.CanTapAndMove; }
        }

        public override string Name
        {
            get { return DefaultTouchHandlers.DefaultTouchHandler; }
        }

        public override void TouchInitialized(TouchHandlerArgs args)
        {
            if (this.CanSwipe)
            {
                // This both cancels a swipe in progress and reports whether one was cancelled.
                // Only a successful cancel switches the state.
                args.Handled = this.CancelSwipe();
                if (args.Handled)
                {
                    this.touchState = TouchHandlingStates.CancelSwipe;
                }
            }
        }

        public override void RegisterTouchDown(TouchHandlerArgs args)
        {
            // A touch outside the element leaves args unhandled, so the controller tries the next
            // handler.
            if (this.IsTouchInsideHandler(args.PrimaryTouchPoint))
            {
                bool handled;
                this.RegisterTouchDown(args.PrimaryTouchPoint, args.IsSimulated, out handled);
                args.Handled = handled;
            }
        }

        public override void RegisterTouchMove(TouchHandlerArgs args)
        {
            switch (this.touchState)
            {
                case TouchHandlingStates.Unknown:
                    // The order of checks is pinch (two or more points), then tap-and-move, then
                    // swipe. Tap wins outright when the element cannot swipe but can tap-and-move;
                    // otherwise it needs TapGestureHandler to report a tap-and-move. Swipe is held
                    // back while the indicator shows TapAndHold. If nothing matches, args stays
                    // unhandled and the controller drops this handler's capture.
                    if (this.IsPinchGesture(args.TouchPoints))
                    {
                        this.RegisterPinchStart(args.TouchPoints);

                        this.touchState = TouchHandlingStates.Pinch;
                        args.Handled = true;
                    }
                    else if ((!this.CanSwipe && this.CanTapAndMove) || this.IsTapAndMove())
                    {
                        this.touchState = TouchHandlingStates.Tap;
                        args.Handled = true;
                    }
                    else if (this.CanSwipe &&
                             TouchManager.TouchIndicator.CurrentState != TouchIndicatorState.TapAndHold)
                    {
                        this.RegisterSwipeStart(args.PrimaryTouchPoint);

                        this.touchState = TouchHandlingStates.Swipe;
                        args.Handled = true;
                    }

                    break;
                case TouchHandlingStates.Tap:
                    if (this.IsPinchGesture(args.TouchPoints))
                    {
                        // A second finger during a tap ends the tap with TapUp at the primary
                        // point before the pinch starts, so the tap is not left open.
                        this.RegisterTapUp(args.PrimaryTouchPoint);

                        this.RegisterPinchStart(args.TouchPoints);
                        this.touchState = TouchHandlingStates.Pinch;

                        args.Handled = true;
                    }
                    else if (this.CanTapAndMove)
                    {
                        this.RegisterTapMove(args.PrimaryTouchPoint);

                        args.Handled = true;
                    }

                    break;
                case TouchHandlingStates.Swipe:
                    if (this.IsPinchGesture(args.TouchPoints))
                    {
                        this.RegisterPinchStart(args.TouchPoints);
                        this.touchState = TouchHandlingStates.Pinch;

                        args.Handled = true;
                    }
                    else
                    {
                        this.RegisterSwipe(args.PrimaryTouchPoint);

                        args.Handled = true;
                    }

                    break;
                case TouchHandlingStates.Pinch:
                    // When fewer than two points remain, the pinch is finished and a simulated
                    // down restarts the gesture at the primary point. This sets the state back to
                    // Unknown, so the next move can choose tap or swipe again.
                    if (!this.IsPinchGesture(args.TouchPoints))
                    {
                        this.RegisterPinchFinish();

                        bool handled;
                        this.RegisterTouchDown(args.PrimaryTouchPoint, true, out handled);

                        args.Handled = handled;
                    }
                    else
                    {
                        this.RegisterPinchDistanceChanged(args.TouchPoints);

                        args.Handled = true;
                    }

                    break;
                // In CancelSwipe the move is always claimed. If neither a pinch nor a swipe is
                // possible, the state stays CancelSwipe, and the up then ends the gesture without
                // a tap.
                case TouchHandlingStates.CancelSwipe:
                    if (this.IsPinchGesture(args.TouchPoints))
                    {
                        this.RegisterPinchStart(args.TouchPoints);
                        this.touchState = TouchHandlingStates.Pinch;
                    }
                    else if (this.CanSwipe)
                    {
                        this.RegisterSwipeStart(args.PrimaryTouchPoint);

                        this.touchState = TouchHandlingStates.Swipe;
                    }

                    args.Handled = true;

                    break;
                default:
                    break;
            }
        }

        public override void RegisterTouchUp(TouchHandlerArgs args)
        {
            switch (this.touchState)
            {
                case TouchHandlingStates.Unknown:
                    // Reaching the up in Unknown means the touch never moved enough to pick a
                    // gesture, so it completes as a plain tap when tapping is allowed.
                    if (this.CanTap)
                    {
                        this.RegisterTapUp(args.PrimaryTouchPoint);

                        args.Handled = true;
                    }
                    break;
                case TouchHandlingStates.Tap:
                    this.RegisterTapUp(args.PrimaryTouchPoint);

                    args.Handled = true;
                    break;
                case TouchHandlingStates.Swipe:
                    this.RegisterSwipeFinish(args.PrimaryTouchPoint);
                    args.Handled = true;
                    break;
                case TouchHandlingStates.Pinch:
                    this.RegisterPinchFinish();
                    args.Handled = true;
                    break;
                case TouchHandlingStates.CancelSwipe:
                    args.Handled = true;
                    break;
                default:
                    break;
            }

            // The state is reset after every up, whatever state the gesture ended in.
            this.touchState = TouchHandlingStates.Unknown;
        }

        /// <summary>
        /// This subtracts each component, for example (5, 7) minus (2, 3) gives (3, 4).
        /// </summary>
        internal static Point SubstractPoints(Point point1, Point point2)
        {
            return new Point()
                {
                    X = point1.X - point2.X,
                    Y = point1.Y - point2.Y
                };
        }

        protected virtual bool IsTouchInsideHandler(Point touchPoint)
        {
            return this.TouchableElement.IsTouchInside(touchPoint);
        }

        private bool IsTapAndMove()
        {
            if (!this.CanTapAndMove)
            {
                return false;
            }

            return this.tapHandler.IsTapAndMove();
        }

        /// <summary>
        /// handled is set true on every call, even when the element cannot tap, so any touch inside
        /// the element is captured by this handler.
        /// </summary>
        private void RegisterTouchDown(Point position, bool isSimulated, out bool handled)
        {
            if (this.CanTap || this.CanTapAndMove)
            {
                this.RegisterTapDown(position, isSimulated);
            }

            this.touchState = TouchHandlingStates.Unknown;
            handled = true;
        }

        private void RegisterSwipeStart(Point position)
        {
            this.SwipeHandler.SwipeStarted(position);
        }

        private void RegisterSwipe(Point position)
        {
            this.SwipeHandler.Swipe(position);
        }

        private void RegisterSwipeFinish(Point point)
        {
            this.SwipeHandler.SwipeFinished(point);
        }

        private bool CancelSwipe()
        {
            return this.SwipeHandler.CancelSwipe();
        }

        /// <summary>
        /// points is the controller's current touch point set, so the count tells how many fingers
        /// are down right now.
        /// </summary>
        private bool IsPinchGesture(TouchPoint[] points)
        {
            if (!this.CanPinch)
            {
                return false;
            }

            return points.Length >= 2;
        }

        private void RegisterPinchStart(TouchPoint[] points)
        {
            this.PinchHandler.PinchStarted(points);
        }

        private void RegisterPinchDistanceChanged(TouchPoint[] points)
        {
            this.PinchHandler.PinchDistanceChanged(points);
        }

        private void RegisterPinchFinish()
        {
            this.PinchHandler.PinchFinished();
        }

        private void RegisterTapDown(Point point, bool isSimulated)
        {
            // The indicator appears only when the element supports both swipe and tap-and-move,
            // and only for real downs, since in that case a move could mean either gesture.
            if (this.CanSwipe && this.CanTapAndMove && !isSimulated)
            {
                this.tapHandler.ShowTapAndMoveIndicator();
            }

            this.tapHandler.TapDown(point);
        }

        private void RegisterTapMove(Point point)
        {
            this.tapHandler.TapMove(point);
        }

        private void RegisterTapUp(Point point)
        {
            this.tapHandler.TapUp(point);
        }

        internal enum TouchHandlingStates
        {
            Unknown,
            Tap,
            Swipe,
            Pinch,
            CancelSwipe
        }
    }
}

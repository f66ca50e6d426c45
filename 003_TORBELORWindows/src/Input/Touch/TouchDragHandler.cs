/*
 * Lets an ITapTouchableElement drag a tap through a TapGestureHandler, using a two-state machine
 * (Unknown, Drag). A touch down is claimed whenever CanTapAndMove is true, and it starts a tap at
 * the primary point. Moves stay unhandled until the gesture handler reports a tap-and-move; after
 * that every move is forwarded as TapMove. A touch up sends TapUp only if a drag was running, and
 * it always returns the state to Unknown.
 */
using System.Windows;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;
using TORBELOR.Windows.Input.Touch.GestureHandlers;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch
{
    internal class TouchDragHandler : TouchHandlerBase
    {
        private readonly TapGestureHandler tapHandler;
        private readonly ITapTouchableElement touchableElements;

        /// <summary>
        /// The state lives across calls for one gesture and is reset only in RegisterTouchUp.
        /// </summary>
        private TouchHandlingStates touchState;

        public TouchDragHandler(
            TouchHandlersController controller,
            ITapTouchableElement touchableElement)
            : base(controller, touchableElement)
        {
            this.touchableElements = touchableElement;

            this.tapHandler = new TapGestureHandler(this.touchableElements);
        }

        protected bool CanTapAndMove
        {
            get { return this.tapHandler.TouchableElement.CanTapAndMove; }
        }

        public override string Name
        {
            get { return DefaultTouchHandlers.TouchDragHandler; }
        }

        public override void RegisterTouchDown(TouchHandlerArgs args)
        {
            // When tap-and-move is off, args stays unhandled, so the controller offers the touch
            // down to the next handler in its stack.
            if (!this.CanTapAndMove)
            {
                return;
            }

            this.RegisterTapDown(args.PrimaryTouchPoint, args.IsSimulated);
            args.Handled = true;
        }

        public override void RegisterTouchMove(TouchHandlerArgs args)
        {
            switch (this.touchState)
            {
                // Until the drag is recognised, a move that is not a tap-and-move leaves Handled
                // false. The controller then drops this handler's capture, and the touch up goes
                // to the whole stack.
                case TouchHandlingStates.Unknown:
                    if (this.IsTapAndMove())
                    {
                        this.touchState = TouchHandlingStates.Drag;
                        args.Handled = true;
                    }
                    break;
                // Once in Drag, every move is forwarded and claimed, even if CanTapAndMove has
                // since turned false.
                case TouchHandlingStates.Drag:
                    this.RegisterTapMove(args.PrimaryTouchPoint);
                    args.Handled = true;
                    break;
                default:
                    break;
            }
        }

        public override void RegisterTouchUp(TouchHandlerArgs args)
        {
            // A touch that never became a drag gets no TapUp here, so a plain tap is not completed
            // by this handler.
            if (this.touchState == TouchHandlingStates.Drag)
            {
                this.RegisterTapUp(args.PrimaryTouchPoint);
                args.Handled = true;
            }

            this.touchState = TouchHandlingStates.Unknown;
        }

        protected virtual bool IsTouchInsideHandler(Point touchPoint)
        {
            return this.TouchableElement.IsTouchInside(touchPoint);
        }

        /// <summary>
        /// CanTapAndMove is checked first, so the gesture handler is only asked when the element
        /// still allows dragging.
        /// </summary>
        private bool IsTapAndMove()
        {
            if (!this.CanTapAndMove)
            {
                return false;
            }

            return this.tapHandler.IsTapAndMove();
        }

        private void RegisterTapDown(Point point, bool isSimulated)
        {
            // Simulated downs skip the tap-and-move indicator and only pass the point on.
            if (!isSimulated)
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
            Drag
        }
    }
}

/*
 * Turns a touch down followed by a touch up into a tap on an ITapTouchableElement.
 * RegisterTouchDown only stores the primary point, and only when the touch lands inside the
 * element and tapping is allowed. RegisterTouchUp then sends TapDown with that stored point and
 * TapUp right after it, so the element gets both calls together at release. Moves are ignored.
 */
using System.Windows;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch
{
    internal class TapHandler : TouchHandlerBase
    {
        private readonly ITapTouchableElement touchableElement;

        /// <summary>
        /// This keeps the last recorded down position and is never reset. A touch up with no
        /// accepted down replays whatever point was stored before, or the default (0,0).
        /// </summary>
        private Point touchDownPoint;

        public TapHandler(
            TouchHandlersController controller,
            ITapTouchableElement touchableElement)
            : base(controller, touchableElement)
        {
            this.touchableElement = touchableElement;
        }

        public override string Name
        {
            get { return DefaultTouchHandlers.TapTouchHandler; }
        }

        protected bool CanTap
        {
            get { return this.touchableElement.CanTap; }
        }

        public override void RegisterTouchUp(TouchHandlerArgs args)
        {
            // CanTap is read again at release rather than remembered from the down, so disabling
            // taps mid-touch cancels the tap.
            if (this.CanTap)
            {
                this.touchableElement.TapDown(new TapDownArguments(this.touchDownPoint));
                this.touchableElement.TapUp(new TapUpArguments(args));

                args.Handled = true;
            }
        }

        public override void RegisterTouchDown(TouchHandlerArgs args)
        {
            if (!this.IsTouchInsideHandler(args.PrimaryTouchPoint))
            {
                return;
            }

            if (this.CanTap)
            {
                // Setting Handled makes the controller capture this handler, so the matching touch
                // up comes back here.
                this.touchDownPoint = args.PrimaryTouchPoint;

                args.Handled = true;
            }
        }

        public override void RegisterTouchMove(TouchHandlerArgs args)
        {
        }

        protected virtual bool IsTouchInsideHandler(Point touchPoint)
        {
            return this.TouchableElement.IsTouchInside(touchPoint);
        }
    }
}

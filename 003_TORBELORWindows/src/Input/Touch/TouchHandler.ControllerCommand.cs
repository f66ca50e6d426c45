/*
 * Bridges WPF touch events on an element's Owner into a stack of ITouchHandler objects. The
 * factory methods hook the Owner's touch events (and preview mouse events on Windows 8), turn off
 * stylus flicks and press-and-hold, and register the element with TouchManager;
 * UnregisterTouchableElement unhooks the events and removes the registration. The WPF event
 * handlers track active touch points by device id, coordinate element-wide capture through
 * TouchManager, and call RegisterTouchDown/Move/Up. Those build TouchHandlerArgs and give them to
 * the captured handler, or walk the stack until one sets Handled. The first handler to claim a
 * down receives the later moves and the up until it declines or the touch ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TORBELOR.Windows;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;
using TORBELOR.Windows.Documents.Utils;
using TORBELOR.Windows.Input.Touch.Data;
using TORBELOR.Windows.Input.Touch.GestureHandlers;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch
{
    internal class TouchHandlersController
    {
        /// <summary>
        /// This is the handler that claimed the current gesture. While it is null, downs and ups
        /// walk the whole stack and moves go unhandled.
        /// </summary>
        private ITouchHandler captureTouchHandler;

        /// <summary>
        /// Static, so it is shared by every controller. The latest preview touch down on any
        /// controller sets it, and Owner_TouchUp reads it.
        /// </summary>
        private static bool isTouchInitialized;
        /// <summary>
        /// Active touch points are keyed by TouchDevice.Id. The first entry starts a gesture, and
        /// the dictionary emptying ends it. ReleaseTouchCapture(TouchEventArgs) clears it
        /// completely.
        /// </summary>
        private Dictionary<int, TouchPoint> touchPoints;
        private ITouchableElement touchableElement;

        /// <summary>
        /// This is the Owner-relative position of the latest touch down, used as the reference for
        /// the move threshold in Owner_TouchMove.
        /// </summary>
        private Point lastTouchPoint;

        /// <summary>
        /// It is true after a handled touch down, and it makes the Windows 8 preview mouse handlers
        /// swallow mouse input until the next mouse up.
        /// </summary>
        private bool handleMouseEvents;

        /// <summary>
        /// The constructor is private, so every instance comes from a factory method and InitWpf
        /// always runs before use.
        /// </summary>
        private TouchHandlersController()
        {
            this.Handlers = new TouchHandlersStack();
        }

        internal TouchHandlersStack Handlers { get; set; }

        public static TouchHandlersController CreateTouchHandlersController(ITouchableElement touchableElement)
        {
            TouchHandlersController controller = new TouchHandlersController();
            controller.InitWpf(touchableElement);
            return controller;
        }

        public static TouchHandlersController CreateTouchHandlersControllerWithDefaultHandlers(
            ITouchableElement touchableElement)
        {
            TouchHandlersController controller = CreateTouchHandlersController(touchableElement);
            controller.BuildDefaultHandlers(touchableElement);
            return controller;
        }

        internal void CaptureTouch(ITouchHandler handler)
        {
            this.captureTouchHandler = handler;
        }

        internal void ReleaseTouchCapture()
        {
            this.captureTouchHandler = null;
        }

        /// <summary>
        /// Unlike down and up, every handler is called here. The OR keeps handled true once any
        /// handler reported it, even if a later handler overwrites the shared args.
        /// </summary>
        public void TouchInitialized(out bool handled)
        {
            TouchHandlerArgs args = new TouchHandlerArgs();
            handled = false;
            foreach (ITouchHandler handler in this.Handlers)
            {
                handler.TouchInitialized(args);
                handled |= args.Handled;
            }
        }

        public void RegisterTouchDown(Point point, TouchPoint[] touchPoints, bool isSimulated, out bool handled)
        {
            TouchHandlerArgs args = new TouchHandlerArgs(isSimulated);
            args.PrimaryTouchPoint = point;
            args.TouchPoints = touchPoints;

            // The captured handler gets the first chance. If it declines, capture is dropped and
            // the stack is walked with the same args, which includes that handler again.
            if (this.captureTouchHandler != null)
            {
                this.captureTouchHandler.RegisterTouchDown(args);
                handled = args.Handled;
                if (args.Handled)
                {
                    return;
                }

                this.ReleaseTouchCapture();
            }

            // The first handler that handles the down becomes the captured handler, and the
            // handlers after it are not called.
            foreach (ITouchHandler handler in Handlers)
            {
                handler.RegisterTouchDown(args);
                if (args.Handled)
                {
                    this.CaptureTouch(handler);
                    break;
                }
            }

            handled = args.Handled;
        }

        public void RegisterTouchMove(Point point, TouchPoint[] touchPoints, out bool handled)
        {
            TouchHandlerArgs args = new TouchHandlerArgs
                {
                    PrimaryTouchPoint = point,
                    TouchPoints = touchPoints
                };

            // Moves only reach a captured handler. When a handler declines a move, it loses
            // capture, and later moves in this gesture go nowhere.
            if (this.captureTouchHandler != null)
            {
                this.captureTouchHandler.RegisterTouchMove(args);

                if (!args.Handled)
                {
                    this.ReleaseTouchCapture();
                }
            }

            handled = args.Handled;
        }

        public void RegisterTouchUp(Point point, TouchPoint[] touchPoints, out bool handled)
        {
            TouchHandlerArgs args = new TouchHandlerArgs
                {
                    PrimaryTouchPoint = point,
                    TouchPoints = touchPoints
                };

            // With capture, only the captured handler sees the up; otherwise the first handler
            // that handles it stops the walk. Capture is released in both cases, so every up ends
            // the gesture.
            if (this.captureTouchHandler != null)
            {
                this.captureTouchHandler.RegisterTouchUp(args);
            }
            else
            {
                foreach (ITouchHandler handler in this.Handlers)
                {
                    handler.RegisterTouchUp(args);
                    if (args.Handled)
                    {
                        break;
                    }
                }
            }

            this.ReleaseTouchCapture();

            handled = args.Handled;
        }

        private void BuildDefaultHandlers(ITouchableElement element)
        {
            // The default stack holds a single TouchHandler bound to the same element.
            Handlers.AddLast(new TouchHandler(this, element));
        }

        public void UnregisterTouchableElement()
        {
            // This relies on the element stored by InitWpf, so the controller must have come from
            // a factory method.
            this.DetachTouchEvents(this.touchableElement.Owner);
            TouchManager.TouchableElements.Remove(this.touchableElement);
        }

        private void AttachTouchEvents(UIElement owner)
        {
            if (owner == null)
            {
                return;
            }

            owner.PreviewTouchDown += this.Owner_PreviewTouchDown;
            owner.TouchDown += this.Owner_TouchDown;
            owner.TouchUp += this.Owner_TouchUp;
            owner.TouchMove += this.Owner_TouchMove;

            // The mouse handlers are attached only on Windows 8, and DetachTouchEvents uses the
            // same test to remove them.
            if (ApplicationHelper.IsWindows8)
            {
                owner.PreviewMouseDown += this.Owner_PreviewMouseEvents;
                owner.PreviewMouseMove += this.Owner_PreviewMouseEvents;
                owner.PreviewMouseUp += this.Owner_PreviewMouseUpEvents;
            }
        }

        private void DetachTouchEvents(UIElement owner)
        {
            if (owner == null)
            {
                return;
            }

            owner.PreviewTouchDown -= this.Owner_PreviewTouchDown;
            owner.TouchDown -= this.Owner_TouchDown;
            owner.TouchUp -= this.Owner_TouchUp;
            owner.TouchMove -= this.Owner_TouchMove;

            if (ApplicationHelper.IsWindows8)
            {
                owner.PreviewMouseDown -= this.Owner_PreviewMouseEvents;
                owner.PreviewMouseMove -= this.Owner_PreviewMouseEvents;
                owner.PreviewMouseUp -= this.Owner_PreviewMouseUpEvents;
            }
        }

        private void InitWpf(ITouchableElement touchableElement)
        {
            this.touchableElement = touchableElement;
            this.touchPoints = new Dictionary<int, TouchPoint>();

            this.AttachTouchEvents(touchableElement.Owner);

            // Turning off flicks and press-and-hold on Owner stops WPF from converting these
            // touches into stylus flick or press-and-hold gestures.
            Stylus.SetIsFlicksEnabled(touchableElement.Owner, false);
            Stylus.SetIsPressAndHoldEnabled(touchableElement.Owner, false);

            TouchManager.TouchableElements.Add(touchableElement);
        }

        /// <summary>
        /// This is true when no element holds TouchManager capture or when this controller's
        /// element holds it.
        /// </summary>
        private bool ShouldHandleTouchEvent()
        {
            return TouchManager.CapturedTouchableElement == null || this.touchableElement ==
                TouchManager.CapturedTouchableElement;
        }

        /// <summary>
        /// Capture happens at two levels: TouchManager records the element for all controllers, and
        /// the WPF TouchDevice is captured to Owner so that device's later events reach Owner.
        /// </summary>
        private void CaptureTouch(TouchEventArgs e)
        {
            TouchManager.CaptureTouch(this.touchableElement);
            e.TouchDevice.Capture(this.touchableElement.Owner);
        }

        private void ReleaseTouchCapture(TouchEventArgs e)
        {
            // Every tracked point is cleared, not only the point for the device in e.
            this.touchPoints.Clear();
            TouchManager.ReleaseTouchCapture();
            this.touchableElement.Owner.ReleaseTouchCapture(e.TouchDevice);
        }

        #region Event Handlers

        private void Owner_PreviewMouseEvents(object sender,
                                              MouseEventArgs e)
        {
            // The mouse events promoted from a handled touch are marked handled so controls under
            // Owner do not also react to them.
            if (ApplicationHelper.IsWindows8 && this.handleMouseEvents)
            {
                e.Handled = true;
            }
        }

        private void Owner_PreviewMouseUpEvents(object sender,
                                                MouseEventArgs e)
        {
            if (ApplicationHelper.IsWindows8 && this.handleMouseEvents)
            {
                e.Handled = true;
                // A mouse up ends the suppression that Owner_TouchDown started.
                this.handleMouseEvents = false;
            }
        }

        private void Owner_PreviewTouchDown(object sender,
                                            TouchEventArgs e)
        {
            // The point is recorded before the ShouldHandleTouch check, so the move threshold uses
            // this down even when the preview is left alone.
            this.lastTouchPoint = e.GetTouchPoint(this.touchableElement.Owner).Position;

            if (TouchManager.ShouldHandleTouch(e.OriginalSource as UIElement))
            {
                bool initialized;
                // If any handler reports handled, the preview is marked handled and the static
                // flag is set. A later touch up with no TouchManager capture is then swallowed
                // without running the gesture logic.
                this.TouchInitialized(out initialized);

                e.Handled = initialized;
                TouchManager.IsValidTouch = initialized;
                isTouchInitialized = initialized;
            }
        }

        private void Owner_TouchDown(object sender,
                                     TouchEventArgs e)
        {
            // Suppression is cleared at every down and set again below from the result of this
            // down.
            this.handleMouseEvents = false;

            TouchManager.ShowTouchIndicator(
                this.touchableElement.Owner,
                e.GetTouchPoint(this.touchableElement.Owner).Position);

            // A touch on an element inside a Popup other than the one containing Owner is
            // rejected, and all capture is released.
            if (!this.IsValidTouchTarget(e.OriginalSource as FrameworkElement))
            {
                this.ReleaseTouchCapture(e);
                return;
            }

            bool suspendTouch = !TouchManager.ShouldHandleTouch(e.OriginalSource as UIElement);
            // This flag lives on TouchManager, so it suspends the moves and ups of this touch on
            // every controller until the next down changes it.
            TouchManager.SuspendTouchUntilTouchUp = suspendTouch;

            if (suspendTouch)
            {
                this.ReleaseTouchCapture(e);
                return;
            }

            this.lastTouchPoint = e.GetTouchPoint(this.touchableElement.Owner).Position;

            bool handled = false;
            // Indexing by id replaces a repeated device instead of adding a second entry.
            this.touchPoints[e.TouchDevice.Id] = e.GetTouchPoint(this.touchableElement.Owner);
            // Only the first finger starts a gesture. Extra fingers are marked handled and only
            // join the point set that later moves pass on, which is what lets a pinch see two
            // points.
            if (this.touchPoints.Count == 1)
            {
                this.RegisterTouchDown(
                    e.GetTouchPoint(this.touchableElement.Owner).Position,
                    this.touchPoints.Values.ToArray(),
                    false,
                    out handled);

                if (handled)
                {
                    this.CaptureTouch(e);
                }
                else
                {
                    this.ReleaseTouchCapture(e);
                }

                e.Handled = handled;
            }
            else
            {
                e.Handled = true;
            }

            // The handled result decides both whether mouse input is swallowed and whether
            // TouchManager treats this touch as valid.
            this.handleMouseEvents = e.Handled;
            TouchManager.IsValidTouch = e.Handled;
        }

        private void Owner_TouchMove(object sender,
                                     TouchEventArgs e)
        {
            // lastTouchPoint is not updated during moves, so each move is measured from the last
            // down, and small jitter is ignored before the indicator is hidden.
            if (!TouchManager.IsValidTouchMove(
                    this.lastTouchPoint,
                    e.GetTouchPoint(this.touchableElement.Owner).Position))
            {
                return;
            }

            TouchManager.HideTouchIndicator();

            if (TouchManager.SuspendTouchUntilTouchUp || !this.IsValidTouchTarget(e.OriginalSource as FrameworkElement))
            {
                this.ReleaseTouchCapture(e);
                return;
            }

            // A touch already marked invalid, or one owned by another element, is left for others
            // without releasing anything.
            if (!TouchManager.IsValidTouch || !ShouldHandleTouchEvent())
            {
                return;
            }

            TouchPoint point = e.GetTouchPoint(this.touchableElement.Owner);
            this.touchPoints[point.TouchDevice.Id] = point;

            bool handled;
            // With no element holding capture yet, a simulated down starts the gesture at a point
            // shifted by 0.001 on each axis, for example (100, 50) becomes (99.999, 49.999).
            // Because the down is simulated, the tap-and-move indicator is not shown.
            if (TouchManager.CapturedTouchableElement == null && TouchManager.IsValidTouch)
            {
                Point touchDownPoint = point.Position;
                touchDownPoint.X -= 0.001;
                touchDownPoint.Y -= 0.001;
                this.RegisterTouchDown(
                    touchDownPoint,
                    this.touchPoints.Values.ToArray(),
                    true,
                    out handled);

                if (!handled)
                {
                    e.Handled = false;
                    return;
                }

                this.CaptureTouch(e);
            }

            // The move goes to the captured handler, and if it declines, both WPF and TouchManager
            // capture are released.
            this.RegisterTouchMove(point.Position, this.touchPoints.Values.ToArray(), out handled);
            if (!handled)
            {
                this.ReleaseTouchCapture(e);
            }

            e.Handled = handled;
        }

        private void Owner_TouchUp(object sender,
                                   TouchEventArgs e)
        {
            // This runs before every check, so the indicator is hidden on every touch up; the
            // position is taken with null as relativeTo rather than Owner.
            TouchManager.HideTouchIndicatorAndFireTapAndHoldEvent(
                this.touchableElement.Owner,
                e.GetTouchPoint(null).Position);

            // The preview down was claimed by TouchInitialized and nothing took capture, so the up
            // is consumed without a gesture.
            if (isTouchInitialized && TouchManager.CapturedTouchableElement == null)
            {
                e.Handled = true;
                return;
            }

            if (!TouchManager.IsValidTouch ||
                TouchManager.SuspendTouchUntilTouchUp ||
                !this.IsValidTouchTarget(e.OriginalSource as FrameworkElement))
            {
                this.ReleaseTouchCapture(e);
                return;
            }

            // Lifting one finger while others stay down only updates the point set and leaves
            // e.Handled unchanged.
            this.touchPoints.Remove(e.TouchDevice.Id);
            if (this.touchPoints.Count == 0)
            {
                bool handled;
                // With no capture held, a simulated down is sent first, with the same 0.001 shift
                // as in Owner_TouchMove. touchPoints is already empty here, so the handlers get an
                // empty point array.
                if (TouchManager.CapturedTouchableElement == null)
                {
                    Point touchDownPoint = e.GetTouchPoint(this.touchableElement.Owner).Position;
                    touchDownPoint.X -= 0.001;
                    touchDownPoint.Y -= 0.001;
                    this.RegisterTouchDown(
                        touchDownPoint,
                        this.touchPoints.Values.ToArray(),
                        true,
                        out handled);

                    if (!handled)
                    {
                        e.Handled = false;
                        return;
                    }
                }

                this.RegisterTouchUp(
                    e.GetTouchPoint(this.touchableElement.Owner).Position,
                    this.touchPoints.Values.ToArray(),
                    out handled);

                e.Handled = handled;

                this.ReleaseTouchCapture(e);

                if (e.Handled)
                {
                    // Clearing IsValidTouch after a handled up makes moves from the same touch, or
                    // other controllers, ignore it until a new down.
                    TouchManager.IsValidTouch = false;
                }
            }
        }

        #endregion

        private bool IsValidTouchTarget(FrameworkElement originalSource)
        {
            // A source inside no Popup, or inside the same Popup as Owner, is valid. A null source
            // is also valid.
            if (originalSource != null)
            {
                Popup touchPopup =
                    originalSource as Popup
                    ?? originalSource.ParentOfType<Popup>();

                Popup popup =
                    this.touchableElement.Owner as Popup
                    ?? this.touchableElement.Owner.ParentOfType<Popup>();

                return touchPopup == null || touchPopup == popup;
            }

            return true;
        }
    }
}

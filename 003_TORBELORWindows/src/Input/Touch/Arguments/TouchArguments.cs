/*
 * Base for every touch event data class here, holding the position, the touch points and the
 * element under the touch, each settable after construction.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal abstract class TouchArguments {
        public TouchArguments() {            
        }

        /// <summary>
        /// The primary touch point becomes the position; a null args throws.
        /// </summary>
        public TouchArguments(TouchHandlerArgs args) {
            this.Position = args.PrimaryTouchPoint;
            this.TouchPoints = args.TouchPoints;
        }

        /// <summary>
        /// TouchPoints stays null on this path.
        /// </summary>
        public TouchArguments(Point position) {
            this.Position = position;
        }

        public Point Position { get; set; }

        public UIElement DirectlyOver { get; set; }

        public TouchPoint[] TouchPoints { get; set; }
    }
}

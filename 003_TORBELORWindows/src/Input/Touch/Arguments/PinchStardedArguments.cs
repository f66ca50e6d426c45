/*
 * Carries the touch points at which a pinch begins; Position is never set here, so it keeps its
 * default.
 */
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class PinchStardedArguments : TouchArguments{

        public PinchStardedArguments() {
        }

        public PinchStardedArguments(TouchPoint[] touchPoints) {
            this.TouchPoints = touchPoints;
        }
    }
}

/*
 * Carries the touch points of one pinch step together with its scale factor and direction; the
 * parameterless constructor leaves all three at their defaults.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Input.Touch.Data;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class PinchArguments : TouchArguments{

        public PinchArguments() {
        }

        public PinchArguments(TouchPoint[] touchPoints, double factor, PinchDirection direction) {
            this.Direction = direction;
            this.Factor = factor;
            this.TouchPoints = touchPoints;
        }

        public PinchDirection Direction { get; set; }

        public double Factor { get; set; }
    }
}

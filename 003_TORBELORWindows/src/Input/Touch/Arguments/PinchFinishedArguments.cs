/*
 * Carries the touch points, a distance and the direction of a finished pinch; the parameterless
 * constructor leaves them for the caller to set.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Input.Touch.Data;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class PinchFinishedArguments : TouchArguments{
        public PinchFinishedArguments() {
        }

        public PinchFinishedArguments(TouchPoint[] touchPoints, double distance, PinchDirection pinchDirection) {
            this.TouchPoints = touchPoints;
            this.Distance = distance;
            this.PinchDirection = pinchDirection;
        }

        public double Distance { get; set; }

        public PinchDirection PinchDirection { get; set; }
    }
}

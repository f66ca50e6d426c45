/*
 * Turns a two-finger pinch into one semantic zoom request sent when the pinch ends. PinchStarted
 * records the starting touch positions and the horizontal gap between the first two points,
 * PinchDistanceChanged keeps the latest gap, and PinchFinished passes the starting positions and
 * the change in gap to the element when it implements IPinchToSemanticZoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.Data;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers {
    internal class PinchToSemanticZoomHandler : IPinchGestureHandler {
        private readonly IPinchTouchableElement touchableElement;
        private double pinchOriginalDistance;
        private double pinchLastDistance;
        private IList<Point> originalPoints;

        public PinchToSemanticZoomHandler(IPinchTouchableElement touchableElement) {
            this.touchableElement = touchableElement;
        }

        public IPinchTouchableElement TouchableElement {
            get { return this.touchableElement; }
        }

        public void PinchFinished() {
            var semanticTouchableElement = this.touchableElement as IPinchToSemanticZoom;
            if (semanticTouchableElement != null) {
                // Positive when the fingers moved together, negative when apart: a gap of 300
                // narrowed to 120 passes 180.
                semanticTouchableElement.SemanticZoom(this.originalPoints, pinchOriginalDistance - pinchLastDistance);
            }
        }

        public void PinchDistanceChanged(System.Windows.Input.TouchPoint[] touchPoints) {
            // Only the horizontal gap counts; at least two touch points are needed.
            this.pinchLastDistance = Math.Abs(touchPoints[0].Position.X - touchPoints[1].Position.X);
        }

        public void PinchStarted(System.Windows.Input.TouchPoint[] touchPoints) {
            // With fewer than two points the values from an earlier pinch are kept.
            if (touchPoints.Length < 2) {
                return;
            }

            this.pinchOriginalDistance = Math.Abs(touchPoints[0].Position.X - touchPoints[1].Position.X);
            this.pinchLastDistance = this.pinchOriginalDistance;
            this.originalPoints = touchPoints.Select(p => p.Position).ToArray();
        }
    }
}

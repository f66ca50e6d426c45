/*
 * Turns a whole swipe into one semantic scroll sent at its end: the start point is remembered, the
 * moves in between are ignored, and on finish the dominant distance from the start goes to the
 * element when it implements ISwipeToSemanticScroll. CancelSwipe never has anything to cancel.
 */
using System;
using System.Windows;
using TORBELOR.Windows.Input;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch.GestureHandlers {
    internal class SwipeToSemanticScrollHandler : ISwipeGestureHandler {
        private readonly ISwipeTouchableElement touchableElement;
        private Point startPoint;

        public SwipeToSemanticScrollHandler(ISwipeTouchableElement touchableElement) {
            this.touchableElement = touchableElement;
        }

        public ISwipeTouchableElement TouchableElement {
            get { return this.touchableElement; }
        }

        public bool CancelSwipe() {
            return false;
        }

        public void SwipeStarted(Point point) {
            this.startPoint = point;
        }

        public void Swipe(Point point) {            
        }

        public void SwipeFinished(Point point) {
            // Under 20 on both axes counts as no swipe, and the start point is then kept.
            if (Math.Abs(point.X - this.startPoint.X) < 20 && Math.Abs(point.Y - this.startPoint.Y) < 20) {
                return;
            }
            double x = this.startPoint.X - point.X;
            double y = this.startPoint.Y - point.Y;
            // The larger axis wins and keeps its sign: start (100,100) to end (40,90) gives x 60
            // and y 10, so 60 is passed.
            double offset = Math.Abs(x) > Math.Abs(y) ? x : y;
            var semanticElement = this.touchableElement as ISwipeToSemanticScroll;
            if (semanticElement != null) {
                semanticElement.SemanticScroll(offset);
            }
            this.startPoint = new Point();
        }
    }
}

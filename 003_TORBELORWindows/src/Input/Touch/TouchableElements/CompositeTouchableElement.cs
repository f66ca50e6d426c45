namespace TORBELOR.Windows.Input.Touch.TouchableElements
{
    using System;
    using System.Windows;
    using Arguments;
    using Data;

    /// <summary>
    /// Represents composite <see cref="ISwipeTouchableElement"/> and <see cref="ITapTouchableElement"/>.
    /// </summary>
    internal class CompositeTouchableElement : TapTouchableElementBase, ISwipeTouchableElement, ISwipeWithInertiaTouchableElement, IPinchTouchableElement
    {
        /// <summary>
        /// Stack of the composed touchable elements
        /// </summary>
        private readonly TouchableElementsStack touchableElements;

        /// <summary>
        /// Captured pinch touchable element
        /// </summary>
        private IPinchTouchableElement capturedPinchTouchableElement;

        /// <summary>
        /// Captured tap touchable element
        /// </summary>
        private ITapTouchableElement capturedTapTouchableElement;

        /// <summary>
        /// Captured swipe touchable element
        /// </summary>
        private ISwipeTouchableElement capturedSwipeTouchableElement;

        /// <summary>
        /// Captured swipe with inertia touchable element
        /// </summary>
        private ISwipeWithInertiaTouchableElement capturedSwipeWithInertiaTouchableElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="CompositeTouchableElement"/> class.
        /// </summary>
        /// <param name="owner"> Owner of the touchable element. </param>
        public CompositeTouchableElement(WeakReference owner)
            : base(owner)
        {
            touchableElements = new TouchableElementsStack();
        }

        /// <summary>
        /// Gets the touchable elements.
        /// </summary>
        /// <value>
        /// The touchable elements.
        /// </value>
        public TouchableElementsStack TouchableElements
        {
            get
            {
                return touchableElements;
            }
        }

        /// <summary>
        /// Gets a value indicating whether element can process pinch events.
        /// </summary>
        public bool CanPinch
        {
            get
            {
                return capturedPinchTouchableElement != null && capturedPinchTouchableElement.CanPinch;
            }
        }

        /// <summary>
        /// Gets a value indicating whether element can process swipe events horizontally.
        /// </summary>
        public bool CanSwipeHorizontally
        {
            get
            {
                return capturedSwipeTouchableElement != null && capturedSwipeTouchableElement.CanSwipeHorizontally;
            }
        }

        /// <summary>
        /// Gets a value indicating whether element can process swipe events vertically.
        /// </summary>
        public bool CanSwipeVertically
        {
            get
            {
                return capturedSwipeTouchableElement != null && capturedSwipeTouchableElement.CanSwipeVertically;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can tap.
        /// </summary>
        public override bool CanTap
        {
            get
            {
                return capturedTapTouchableElement != null && capturedTapTouchableElement.CanTap;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance can tap and move.
        /// </summary>
        public override bool CanTapAndMove
        {
            get
            {
                return capturedTapTouchableElement != null && capturedTapTouchableElement.CanTapAndMove;
            }
        }

        /// <summary>
        /// Determines whether this touchable element should accept touch in the specified position.
        /// </summary>
        /// <param name="position">Position of the touch.</param>
        /// <returns>
        ///     <c>true</c> if touch occurred inside the element boundaries; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsTouchInside(Point position)
        {
            foreach (ITouchableElement touchableElement in TouchableElements)
            {
                if (touchableElement.IsTouchInside(position))
                {
                    CaptureTouch(touchableElement);
                    return true;
                }
            }

            ReleaseTouch();

            return false;
        }

        /// <summary>
        /// Invoked when pinch has been initiated.
        /// </summary>
        /// <param name="args">Pinch arguments.</param>
        public void PinchStarted(PinchStardedArguments args)
        {
            if (capturedPinchTouchableElement != null)
            {
                capturedPinchTouchableElement.PinchStarted(args);
            }
        }

        /// <summary>
        /// Invoked when pinch occurred.
        /// </summary>
        /// <param name="args">Pinch arguments.</param>
        public void Pinch(PinchArguments args)
        {
            if (capturedPinchTouchableElement != null)
            {
                capturedPinchTouchableElement.Pinch(args);
            }
        }

        /// <summary>
        /// Invoked when pinch has finished.
        /// </summary>
        /// <param name="args">Pinch arguments.</param>
        public void PinchFinished(PinchFinishedArguments args)
        {
            if (capturedPinchTouchableElement != null)
            {
                capturedPinchTouchableElement.PinchFinished(args);
            }
        }

        /// <summary>
        /// Invoked when swipe has been started.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        public void SwipeStarted(SwipeStartedArguments args)
        {
            if (capturedSwipeTouchableElement != null)
            {
                capturedSwipeTouchableElement.SwipeStarted(args);
            }
        }

        /// <summary>
        /// Invoked when swipe occurs horizontally.
        /// </summary>
        /// <param name="args">Touch event arguments.</param>
        public void HorizontalSwipe(SwipeArguments args)
        {
            if (capturedSwipeTouchableElement != null)
            {
                capturedSwipeTouchableElement.HorizontalSwipe(args);
            }
        }

        /// <summary>
        /// Invoked when swipe occurs vertically.
        /// </summary>
        /// <param name="args">Touch event arguments.</param>
        public void VerticalSwipe(SwipeArguments args)
        {
            if (capturedSwipeTouchableElement != null)
            {
                capturedSwipeTouchableElement.VerticalSwipe(args);
            }
        }

        /// <summary>
        /// Invoked when inertia occurs horizontally.
        /// </summary>
        /// <param name="args">Touch event arguments.</param>
        public void HorizontalInertia(InertiaArguments args)
        {
            if (capturedSwipeWithInertiaTouchableElement != null)
            {
                capturedSwipeWithInertiaTouchableElement.HorizontalInertia(args);
            }
        }

        /// <summary>
        /// Invoked when inertia occurs vertically.
        /// </summary>
        /// <param name="args">Touch event arguments.</param>
        public void VerticalInertia(InertiaArguments args)
        {
            if (capturedSwipeWithInertiaTouchableElement != null)
            {
                capturedSwipeWithInertiaTouchableElement.VerticalInertia(args);
            }
        }

        /// <summary>
        /// Invoked when swipe has been finished.
        /// </summary>
        /// <param name="args">Event arguments.</param>
        public void SwipeFinished(SwipeFinishedArguments args)
        {
            if (capturedSwipeTouchableElement != null)
            {
                capturedSwipeTouchableElement.SwipeFinished(args);
            }
        }

        /// <summary>
        /// Invoked when tap-down occurred.
        /// </summary>
        /// <param name="args">Tap-down arguments.</param>
        public override void TapDown(TapDownArguments args)
        {
            if (capturedTapTouchableElement != null)
            {
                capturedTapTouchableElement.TapDown(args);
            }
        }

        /// <summary>
        /// Invoked when tap-move occurred.
        /// </summary>
        /// <param name="args">Tap-move arguments.</param>
        public override void TapMove(TapMoveArguments args)
        {
            if (capturedTapTouchableElement != null)
            {
                capturedTapTouchableElement.TapMove(args);
            }
        }

        /// <summary>
        /// Invoked when tap-up occurred.
        /// </summary>
        /// <param name="args">Tap-up arguments.</param>
        public override void TapUp(TapUpArguments args)
        {
            if (capturedTapTouchableElement != null)
            {
                capturedTapTouchableElement.TapUp(args);
            }
        }

        /// <summary>
        /// Captures touch for <paramref name="touchableElement"/>.
        /// </summary>
        /// <param name="touchableElement"><see cref="ITouchableElement"/> which captures touch.</param>
        private void CaptureTouch(ITouchableElement touchableElement)
        {
            capturedTapTouchableElement = touchableElement as ITapTouchableElement;
            capturedSwipeWithInertiaTouchableElement = touchableElement as ISwipeWithInertiaTouchableElement;
            capturedSwipeTouchableElement = touchableElement as ISwipeTouchableElement;
            capturedPinchTouchableElement = touchableElement as IPinchTouchableElement;
        }

        /// <summary>
        /// Releases touch capture.
        /// </summary>
        private void ReleaseTouch()
        {
            capturedTapTouchableElement = null;
            capturedSwipeTouchableElement = null;
            capturedPinchTouchableElement = null;
            capturedSwipeWithInertiaTouchableElement = null;
        }
    }
}

namespace TORBELOR.Windows.Input.Touch
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Controls;
    using TouchableElements;

    /// <summary>
    /// Represents touch manager.
    /// </summary>
    public static class TouchManager
    {
        /// <summary>
        /// Tap and hold event.
        /// </summary>
        internal static readonly RoutedEvent TapAndHoldEvent = EventManager.RegisterRoutedEvent(
                                                                                "TapAndHold",
                                                                                RoutingStrategy.Bubble,
                                                                                typeof(EventHandler<TapAndHoldEventArgs>),
                                                                                typeof(TouchManager));

        /// <summary>
        /// Identifies the IsTouchHitTestVisible attached property.
        /// </summary>
        public static readonly DependencyProperty IsTouchHitTestVisibleProperty;

        /// <summary>
        /// Default touch move threshold.
        /// </summary>
        private const double DefaultTouchMoveThreshold = 10;

        /// <summary>
        /// List of types of element which is touch transaprent.
        /// </summary>
        private static readonly TouchHitTestInvisibleTypesCollection touchHitTestInvisibleTypes;

        /// <summary>
        /// Suspend touch until touch up event.
        /// </summary>
        private static bool suspendTouchUntilTouchUp;

        /// <summary>
        /// List of registered touchable elements.
        /// </summary>
        private static List<ITouchableElement> touchableElements;

        /// <summary>
        /// Indicator shown on touch.
        /// </summary>
        private static TouchIndicator touchIndicator;

        /// <summary>
        /// Touchable element which captured the touch.
        /// </summary>
        private static ITouchableElement capturedTouchableElement;

        /// <summary>
        /// Whether the touch indicator is visible.
        /// </summary>
        private static bool isTouchIndicatorVisible;

        /// <summary>
        /// Whether the tap and hold event has been fired.
        /// </summary>
        private static bool isTapAndHoldEventFired;

        /// <summary>
        /// Initializes static members of the <see cref="TouchManager"/> class.
        /// </summary>
        static TouchManager()
        {
            IsTouchHitTestVisibleProperty = DependencyProperty.RegisterAttached(
                                                                        "IsTouchHitTestVisible",
                                                                        typeof(bool?),
                                                                        typeof(TouchManager),
                                                                        new PropertyMetadata());
            touchableElements = new List<ITouchableElement>();
            touchHitTestInvisibleTypes = new TouchHitTestInvisibleTypesCollection();
            touchIndicator = new TouchIndicator();
            TouchMoveThreshold = DefaultTouchMoveThreshold;
        }

        /// <summary>
        /// Gets the collection of types of element which is touch transparent.
        /// </summary>
        public static TouchHitTestInvisibleTypesCollection TouchHitTestInvisibleTypes
        {
            get
            {
                return touchHitTestInvisibleTypes;
            }
        }

        /// <summary>
        /// Gets or sets the distance a touch must move to be a valid touch move.
        /// </summary>
        public static double TouchMoveThreshold { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid touch.
        /// </summary>
        internal static bool IsValidTouch { get; set; }

        /// <summary>
        /// Gets the touchable elements.
        /// </summary>
        internal static List<ITouchableElement> TouchableElements
        {
            get
            {
                return touchableElements;
            }
        }

        /// <summary>
        /// Gets the touch indicator.
        /// </summary>
        internal static TouchIndicator TouchIndicator
        {
            get
            {
                return touchIndicator;
            }
        }

        /// <summary>
        /// Gets captured touchable element.
        /// </summary>
        internal static ITouchableElement CapturedTouchableElement
        {
            get
            {
                return capturedTouchableElement;
            }
        }

        /// <summary>
        /// Gets the value of the IsTouchHitTestVisible attached property.
        /// </summary>
        /// <param name="obj">The element.</param>
        /// <returns>The value of the property.</returns>
        public static bool? GetIsTouchHitTestVisible(DependencyObject obj)
        {
            return (bool?)obj.GetValue(IsTouchHitTestVisibleProperty);
        }

        /// <summary>
        /// Sets the value of the IsTouchHitTestVisible attached property.
        /// </summary>
        /// <param name="obj">The element.</param>
        /// <param name="value">The value.</param>
        public static void SetIsTouchHitTestVisible(DependencyObject obj, bool value)
        {
            obj.SetValue(IsTouchHitTestVisibleProperty, value);
        }

        /// <summary>
        /// Gets the current distance between <paramref name="point1"/> and <paramref name="point2"/>.
        /// </summary>
        /// <param name="point1">Initial point.</param>
        /// <param name="point2">Other point.</param>
        /// <returns>Distance between <paramref name="point1"/> and <paramref name="point2"/>.</returns>
        internal static double GetDistance(Point point1, Point point2)
        {
            return Math.Sqrt(Math.Pow(point1.X - point2.X, 2) + Math.Pow(point1.Y - point2.Y, 2));
        }

        /// <summary>
        /// Captures touch for <paramref name="touchableElement"/>.
        /// </summary>
        /// <param name="touchableElement"><see cref="ITouchableElement"/> which capture touch.</param>
        internal static void CaptureTouch(ITouchableElement touchableElement)
        {
            capturedTouchableElement = touchableElement;
        }

        /// <summary>
        /// Determines whether the gesture moved beyond the threshold specified by the <see cref="TouchMoveThreshold"/> property between <paramref name="initialPoint"/> and <paramref name="currentPoint"/>.
        /// </summary>
        /// <param name="initialPoint"> Initial point. </param>
        /// <param name="currentPoint"> Current point. </param>
        /// <returns>
        ///   <c>True</c> if the gesture moved beyond the threshold specified by the <see cref="TouchMoveThreshold"/> property yet; otherwise, <c>false</c>.
        /// </returns>
        internal static bool IsValidTouchMove(Point initialPoint, Point currentPoint)
        {
            return TouchMoveThreshold < GetDistance(initialPoint, currentPoint);
        }

        /// <summary>
        /// Determines whether the specified <paramref name="directlyOver"/> element should handle touch.
        /// </summary>
        /// <param name="directlyOver"><see cref="UIElement"/> on which touch occurred.</param>
        /// <returns>
        ///     <c>true</c> if the specified <paramref name="directlyOver"/> element should handle touch; otherwise, <c>false</c>.
        /// </returns>
        internal static bool ShouldHandleTouch(UIElement directlyOver)
        {
            if (directlyOver == null)
            {
                return true;
            }

            bool? isTouchHitTestVisible = GetIsTouchHitTestVisible(directlyOver);
            if (isTouchHitTestVisible == false
                || (isTouchHitTestVisible != true && touchHitTestInvisibleTypes.Contains(directlyOver.GetType())))
            {
                return false;
            }

            foreach (DependencyObject parent in directlyOver.GetParents())
            {
                isTouchHitTestVisible = GetIsTouchHitTestVisible(parent);
                if (isTouchHitTestVisible != false && (isTouchHitTestVisible == true || !touchHitTestInvisibleTypes.Contains(parent.GetType())))
                {
                    continue;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Releases the touch capture.
        /// </summary>
        internal static void ReleaseTouchCapture()
        {
            capturedTouchableElement = null;
        }

        /// <summary>
        /// Called when [tap and hold].
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> which raises the event.</param>
        /// <param name="point"><see cref="Point"/> representing touch.</param>
        private static void OnTapAndHold(UIElement element, Point point)
        {
            if (element != null)
            {
                TapAndHoldEventArgs args = new TapAndHoldEventArgs(element, point);
                element.RaiseEvent(args);
                if (args.Handled)
                {
                    ReleaseTouchCapture();
                }
            }
        }

        /// <summary>
        /// Shows the <see cref="TouchIndicator"/> on the <paramref name="element"/> at the specified <paramref name="position"/>.
        /// </summary>
        /// <param name="element"><see cref="UIElement"/> on which touch indicator should be shown.</param>
        /// <param name="position"><see cref="Point"/> at which touch indicator should be shown.</param>
        internal static void ShowTouchIndicator(UIElement element, Point position)
        {
            isTapAndHoldEventFired = false;
            if (!isTouchIndicatorVisible)
            {
                touchIndicator.Show(element, position);
                touchIndicator.ShowTabAndHoldIndicator();
                isTouchIndicatorVisible = true;
            }
        }

        /// <summary>
        /// Hides the <see cref="TouchIndicator"/>.
        /// </summary>
        internal static void HideTouchIndicator()
        {
            touchIndicator.Hide();
            isTouchIndicatorVisible = false;
        }

        /// <summary>
        /// Hides <see cref="TouchIndicator"/> and raises <see cref="TapAndHoldEvent"/> if touch indicator is in tap and hold state.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="position">The position.</param>
        internal static void HideTouchIndicatorAndFireTapAndHoldEvent(UIElement element, Point position)
        {
            HideTouchIndicator();
            if (!isTapAndHoldEventFired)
            {
                if (touchIndicator.CurrentState == TouchIndicatorState.TapAndHold)
                {
                    OnTapAndHold(element, position);
                }

                isTapAndHoldEventFired = true;
            }
        }

        /// <summary>
        /// Gets if true, then the touch is not handled until touch up event.
        /// </summary>
        /// <value>
        /// Boolean value represents whether the touch is not handled until touch up event.
        /// </value>
        internal static bool SuspendTouchUntilTouchUp
        {
            get
            {
                return suspendTouchUntilTouchUp;
            }

            set
            {
                suspendTouchUntilTouchUp = value;
            }
        }

        /// <summary>
        /// Registers the touchable element.
        /// </summary>
        /// <param name="element"><see cref="ITouchableElement"/> to register.</param>
        /// <returns>An instance of TouchHandlersController which will handle touches for this element.</returns>
        internal static TouchHandlersController RegisterTouchableElement(ITouchableElement element)
        {
            return TouchHandlersController.CreateTouchHandlersControllerWithDefaultHandlers(element);
        }
    }
}

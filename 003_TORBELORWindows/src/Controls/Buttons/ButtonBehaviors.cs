/*
 * Adds an attached boolean property that lets a touch tap raise a button's Click routed event.
 * Setting it true on a FrameworkElement subscribes touch-down and touch-up handlers. Touch down
 * captures the touch device so the release reaches the same element. Touch up raises
 * ButtonBase.ClickEvent only when the release point lies inside the element's rendered bounds, and
 * then releases the capture. Both handlers mark their touch events handled.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Buttons
{
    /// <summary>
    /// Attached behaviors for buttons.
    /// </summary>
    public static class ButtonBehaviors
    {
        /// <summary>
        /// Identifies the EnableClickOnTouch attached property.
        /// </summary>
        public static readonly DependencyProperty EnableClickOnTouchProperty =
            DependencyProperty.RegisterAttached("EnableClickOnTouch", typeof(bool), typeof(ButtonBehaviors),
                new PropertyMetadata(false, OnHandleTouchChanged));

        /// <summary>
        /// Gets whether a touch raises the Click event of the element.
        /// </summary>
        public static bool GetEnableClickOnTouch(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnableClickOnTouchProperty);
        }

        /// <summary>
        /// Sets whether a touch raises the Click event of the element.
        /// </summary>
        public static void SetEnableClickOnTouch(DependencyObject obj, bool value)
        {
            obj.SetValue(EnableClickOnTouchProperty, value);
        }

        /// <summary>
        /// Handlers are removed first on every change, and removing one that was never added has no
        /// effect, so at most one pair stays attached. A false value simply leaves them removed.
        /// Targets that are not FrameworkElements are ignored.
        /// </summary>
        private static void OnHandleTouchChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var frameworkElement = d as FrameworkElement;
            if (frameworkElement == null)
            {
                return;
            }

            frameworkElement.TouchDown -= OnTouchDown;
            frameworkElement.TouchUp -= OnTouchUp;

            // A value that is not a bool is treated the same as false.
            if (!(e.NewValue is bool) || !(bool)e.NewValue)
            {
                return;
            }

            frameworkElement.TouchDown += OnTouchDown;
            frameworkElement.TouchUp += OnTouchUp;
        }

        private static void OnTouchDown(object sender, TouchEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;
            if (frameworkElement == null)
            {
                return;
            }

            // Capturing makes TouchUp arrive here even when the finger lifts outside the element,
            // so the bounds check in OnTouchUp decides whether a click happens.
            frameworkElement.CaptureTouch(e.TouchDevice);
            e.Handled = true;
        }

        private static void OnTouchUp(object sender, TouchEventArgs e)
        {
            var frameworkElement = sender as FrameworkElement;
            if (frameworkElement == null)
            {
                return;
            }

            var touchPoint = e.GetTouchPoint(frameworkElement);
            // This rect sits at the origin with RenderSize, in the element's own coordinates,
            // which matches GetTouchPoint(frameworkElement). For a 100x30 button, a release at
            // (120,10) falls outside and raises no Click.
            var rect = new Rect(new Point(), frameworkElement.RenderSize);
            if (rect.Contains(touchPoint.Position))
            {
                frameworkElement.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
            }

            // Capture is released whether or not a Click was raised.
            frameworkElement.ReleaseTouchCapture(e.TouchDevice);
            e.Handled = true;

        }

    }
}

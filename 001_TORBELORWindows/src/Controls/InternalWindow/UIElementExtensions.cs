namespace TORBELOR.Windows.Controls.InternalWindow
{
    using System;
    using System.Windows;
    using System.Windows.Threading;

    internal static class UIElementExtensions
    {
        // Using a DependencyProperty as the backing store for IsWaitingForSecondClick.
        // The IsWaitingForSecondClick property is used to store whether an element has been clicked once.
        private static readonly DependencyProperty IsWaitingForSecondClickProperty =
            DependencyProperty.RegisterAttached("IsWaitingForSecondClick", typeof (bool), typeof (UIElementExtensions));

        // The SecondClickTimer property stores the timer that ends the current wait for a second click.
        private static readonly DependencyProperty SecondClickTimerProperty =
            DependencyProperty.RegisterAttached("SecondClickTimer", typeof (DispatcherTimer), typeof (UIElementExtensions));

        static UIElementExtensions()
        {
            DoubleClickInterval = TimeSpan.FromSeconds(0.5);
        }

        public static TimeSpan DoubleClickInterval { get; set; }

        /// <summary>
        /// Gets a value which indicates whether an element is recovering from a single click, and this is its second click.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>true if the element has been clicked once before; false otherwise.</returns>
        public static bool IsDoubleClick(this UIElement element)
        {
            if (GetIsWaitingForSecondClick(element))
            {
                var pending = element.GetValue(SecondClickTimerProperty) as DispatcherTimer;
                if (pending != null)
                {
                    pending.Stop();
                }
                element.ClearValue(SecondClickTimerProperty);
                element.ClearValue(IsWaitingForSecondClickProperty);
                return true;
            }

            SetIsWaitingForSecondClick(element, true);

            var timer = new DispatcherTimer { Interval = DoubleClickInterval };
            timer.Tick += (s, e) =>
            {
                element.ClearValue(IsWaitingForSecondClickProperty);
                element.ClearValue(SecondClickTimerProperty);
                timer.Stop();
            };
            element.SetValue(SecondClickTimerProperty, timer);
            timer.Start();

            return false;
        }

        private static bool GetIsWaitingForSecondClick(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsWaitingForSecondClickProperty);
        }

        private static void SetIsWaitingForSecondClick(DependencyObject obj, bool value)
        {
            obj.SetValue(IsWaitingForSecondClickProperty, value);
        }
    }
}

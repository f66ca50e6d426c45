/*
 * Supplies an attached HitTestable flag, false by default, and a helper that maps a mouse event
 * position through ApplicationHelper's screen-root transform for an element.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls
{
    public static class WindowHost
    {
        public static readonly DependencyProperty HitTestableProperty =
            DependencyProperty.RegisterAttached("HitTestable", typeof(bool), typeof(WindowHost), new PropertyMetadata(false));

        public static bool GetHitTestable(DependencyObject element)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            // Any ButtonBase reads as true whatever was stored, so SetHitTestable(false) has no
            // effect on buttons.
            return element is ButtonBase || (bool)element.GetValue(HitTestableProperty);
        }

        public static void SetHitTestable(DependencyObject element, bool hitTestVisible)
        {
            if (element == null)
                throw new ArgumentNullException("element");

            element.SetValue(HitTestableProperty, hitTestVisible);
        }

        public static Point GetGlobalMousePosition(this UIElement target, MouseEventArgs e)
        {
            // The position is first taken relative to target, then converted with the transform
            // ApplicationHelper returns for that element.
            return ApplicationHelper.TransformToScreenRoot(target).Transform(e.GetPosition(target));
        }
    }
}

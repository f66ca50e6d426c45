/*
 * A ScrollViewer that lets key, left-button and mouse wheel events keep bubbling to its ancestors
 * when its content fits the viewport on both axes, so an enclosing element can react when there is
 * nothing here to scroll. The default style key is set in the static constructor, on
 * initialization and again in ResetTheme.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    public class CarouselScrollViewer : ScrollViewer, IThemable
    {
        static CarouselScrollViewer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CarouselScrollViewer),
                                                     new FrameworkPropertyMetadata(typeof(CarouselScrollViewer)));
        }

        public void ResetTheme()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselScrollViewer));
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Overflow on either axis keeps whatever Handled value the base set; for example,
            // ExtentHeight 500 over ViewportHeight 300 returns here.
            if (ExtentHeight > ViewportHeight || ExtentWidth > ViewportWidth)
                return;

            // Content fits both ways, so the event is marked unhandled and keeps routing upward.
            e.Handled = false;
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (ExtentHeight > ViewportHeight || ExtentWidth > ViewportWidth)
                return;

            e.Handled = false;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (ExtentHeight > ViewportHeight || ExtentWidth > ViewportWidth)
                return;

            e.Handled = false;
        }

        protected override void OnInitialized(System.EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(CarouselScrollViewer));
        }
    }
}

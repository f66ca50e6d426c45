/*
 * Null-tolerant size readers: a missing element measures as zero width or height, so callers can
 * do layout arithmetic without null checks.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.Slider
{
    internal static class SliderExtensions
    {
        internal static double GetActualWidth(this FrameworkElement element)
        {
            if (element == null)
                return 0;

            return element.ActualWidth;
        }

        internal static double GetActualHeight(this FrameworkElement element)
        {
            if (element == null)
                return 0;

            return element.ActualHeight;
        }
    }
}

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Takes a picture of an element, as drag cues show it.
    /// </summary>
    internal static class FrameworkElementToImageConverter
    {
        /// <summary>
        /// Renders the element at its current size into an Image of that size.
        /// </summary>
        internal static Image ToImage(FrameworkElement element)
        {
            double width = element.ActualWidth;
            double height = element.ActualHeight;
            DrawingVisual visual = new DrawingVisual();
            using (DrawingContext context = visual.RenderOpen())
            {
                // A brush of the element draws it from its own origin, whatever its offset in the
                // parent.
                context.DrawRectangle(new VisualBrush(element), null, new Rect(0, 0, width, height));
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap(Math.Max(1, (int)Math.Ceiling(width)), Math.Max(1, (int)Math.Ceiling(height)), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            return new Image { Source = bitmap, Width = width, Height = height };
        }
    }
}

/*
 * Renders a FrameworkElement into a RenderTargetBitmap at a chosen DPI and reports the system DPI.
 * DPI is derived from a presentation source's TransformToDevice matrix as the scale factor times
 * 96, so a scale of 1.25 gives 120 DPI. GetBitmapSource temporarily replaces the element's
 * LayoutTransform and Margin so the element renders unscaled at the origin. It then restores both
 * and lays the element out again.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace TORBELOR.Windows.Media.Imaging
{
    static class ExportHelper
    {
        static Matrix TransformToDeviceMatrix
        {
            get
            {
                // Browser-hosted content and apps with no main window get the identity matrix,
                // which means 96 DPI.
                if (BrowserInteropHelper.IsBrowserHosted)
                    return Matrix.Identity;

                if (Application.Current == null || Application.Current.MainWindow == null)
                    return Matrix.Identity;
                else 
                    return TransformToDevice;
            }
        }

        static Matrix TransformToDevice
        {
            // Only reached after the null checks above, but it still expects the main window to
            // have a presentation source.
            get { return PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice; }
        }

        internal static double SystemDpiX
        {
            get
            {
                // For example, an M11 of 1.5 gives 144 DPI.
                return TransformToDeviceMatrix.M11 * 96;
            }
        }

        internal static double SystemDpiY
        {
            get
            {
                return TransformToDeviceMatrix.M22 * 96;
            }
        }

        internal static Size GetImageSize(FrameworkElement element)
        {
            // ActualWidth and ActualHeight are in device-independent units from the last layout
            // pass.
            return new Size(element.ActualWidth, element.ActualHeight);
        }

        internal static BitmapSource GetElementImage(FrameworkElement element)
        {
            // Identity is the fallback when the app is browser-hosted or the element has no window
            // or source, giving 96 DPI.
            Matrix transformToDeviceMatrix = Matrix.Identity;
            if (!BrowserInteropHelper.IsBrowserHosted)
            {
                transformToDeviceMatrix = GetTransformToDeviceMatrix(element, transformToDeviceMatrix);
            }
            double dpiX = transformToDeviceMatrix.M11 * 96;
            double dpiY = transformToDeviceMatrix.M22 * 96;

            return GetBitmapSource(element, dpiX, dpiY);
        }

        internal static BitmapSource GetElementImage(FrameworkElement element, double dpiX, double dpiY)
        {
            return GetBitmapSource(element, dpiX, dpiY);
        }

        static BitmapSource GetBitmapSource(FrameworkElement element, double dpiX, double dpiY)
        {
            // The size is taken from the current layout, before the transform and margin are
            // cleared below.
            Size size = GetImageSize(element);
            Transform transform = element.LayoutTransform;
            Thickness thickness = element.Margin;

            // A 1:1 scale and a zero margin keep the render free of the element's own layout
            // scaling or offset.
            element.LayoutTransform = new ScaleTransform(1, 1);
            element.Margin = new Thickness(0);
            element.UpdateLayout();

            double scaleX = dpiX / 96;
            double scaleY = dpiY / 96;

            // Pixel size is the DIU size times DPI/96, truncated. For example, 200×100 at 144 DPI
            // becomes 300×150 pixels.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)(size.Width * scaleX), (int)(size.Height * scaleY), dpiX, dpiY, PixelFormats.Default);
            // Arranging at (0,0) with the saved size places the element at the bitmap's top-left
            // corner.
            element.Arrange(new Rect(new Size(size.Width, size.Height)));
            bitmap.Render(element);
            // The saved transform and margin are put back, and the following UpdateLayout returns
            // the element to its normal place.
            element.LayoutTransform = transform;
            element.Margin = thickness;
            element.UpdateLayout();

            // The parent is asked to repaint so it shows the restored layout.
            if (element.Parent is UIElement)
                (element.Parent as UIElement).InvalidateVisual();

            return bitmap;
        }

        static Matrix GetTransformToDeviceMatrix(FrameworkElement element, Matrix matrix)
        {
            // GetWindow returns null for an element outside any window; the passed-in matrix is
            // then returned unchanged.
            Window window = System.Windows.Window.GetWindow(element);
            if (window != null)
            {
                PresentationSource source = PresentationSource.FromVisual(window);
                if (source != null)
                {
                    matrix = source.CompositionTarget.TransformToDevice;
                }
            }
            return matrix;
        }
    }
}

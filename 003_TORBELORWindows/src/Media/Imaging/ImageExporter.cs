/*
 * Encodes a rendered snapshot of an element with a caller-supplied WPF BitmapEncoder and writes it
 * to a stream. The DPI comes either from the element's window or from the caller.
 */
using System.Windows;
using System.IO;
using System.Windows.Media.Imaging;

namespace TORBELOR.Windows.Media.Imaging
{
    class ImageExporter
    {
        internal static void Export(FrameworkElement element, Stream stream, BitmapEncoder encoder)
        {
            BitmapSource bitmap = ExportHelper.GetElementImage(element);
            // The snapshot becomes one frame of the encoder. Save then writes every frame the
            // encoder holds.
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }

        internal static void Export(FrameworkElement element, Stream stream, double dpiHorizontal, double dpiVertical, BitmapEncoder encoder)
        {
            // The caller's DPI is used as given, with no lookup of the window's DPI.
            BitmapSource bitmap = ExportHelper.GetElementImage(element, dpiHorizontal, dpiVertical);
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}

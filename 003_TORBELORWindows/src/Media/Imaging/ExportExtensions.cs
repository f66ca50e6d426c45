/*
 * Public extension methods that save a FrameworkElement as a bitmap image, an ExcelML workbook or
 * an XPS document. Each file-name overload creates the file, or truncates an existing one, and
 * passes the stream to the matching stream overload. The using block disposes that stream whether
 * the export returns or throws. The stream overloads hand off to ImageExporter, ExcelMLExporter or
 * XpsExporter and leave the caller's stream open.
 */
using System.Windows;
using System.Windows.Media.Imaging;
using System.IO;
using System.IO.Packaging;

namespace TORBELOR.Windows.Media.Imaging
{
    /// <exclude/>
    public static class ExportExtensions
    {
        /// <exclude/>
        public static void ExportToImage(this FrameworkElement element, string fileName, BitmapEncoder encoder)
        {
            // File.Create overwrites an existing file at this path rather than appending to it.
            using (var s = File.Create(fileName))
            {
                element.ExportToImage(s, encoder);
            }
        }

        /// <exclude/>
        public static void ExportToImage(this FrameworkElement element, string fileName, double dpiHorizontal, double dpiVertical, BitmapEncoder encoder)
        {
            using (var s = File.Create(fileName))
            {
                element.ExportToImage(s, dpiHorizontal, dpiVertical, encoder);
            }
        }

        /// <exclude/>
        public static void ExportToExcelMLImage(this FrameworkElement element, string fileName)
        {
            using (Stream s = new FileStream(fileName, FileMode.Create))
            {
                element.ExportToExcelMLImage(s);
            }
        }

        /// <exclude/>
        public static void ExportToXpsImage(this FrameworkElement element, string fileName)
        {
            using (Stream s = new FileStream(fileName, FileMode.Create))
            {
                element.ExportToXpsImage(s);
            }
        }

        /// <exclude/>
        public static void ExportToImage(this FrameworkElement element, Stream stream, double dpiHorizontal, double dpiVertical, BitmapEncoder encoder)
        {
            // The given DPI sets both the bitmap's resolution and its pixel size; see
            // ExportHelper.GetBitmapSource.
            ImageExporter.Export(element, stream, dpiHorizontal, dpiVertical, encoder);
        }

        /// <exclude/>
        public static void ExportToImage(this FrameworkElement element, Stream stream, BitmapEncoder encoder)
        {
            // With no DPI given, the DPI comes from the window that hosts the element, or 96 if
            // there is none.
            ImageExporter.Export(element, stream, encoder);
        }

        /// <exclude/>
        public static void ExportToExcelMLImage(this FrameworkElement element, Stream stream)
        {
            // A new exporter is built for each call because it carries its own package over this
            // stream.
            ExcelMLExporter exporter = new ExcelMLExporter(element, stream);
            exporter.Export();
        }

        /// <exclude/>
        public static void ExportToXpsImage(this FrameworkElement element, Stream stream)
        {
            XpsExporter exporter = new XpsExporter(element, stream);
            exporter.Export();
        }
    }
}

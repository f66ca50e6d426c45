/*
 * Writes an element as XPS to a stream. Export opens a package over the stream in Create mode and
 * wraps it in an XpsDocument, then writes the element with an XpsDocumentWriter. The document is
 * disposed before the package is closed. The finally block closes the package even when writing
 * throws.
 */
using System.Windows;
using System.IO;
using System.IO.Packaging;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;

namespace TORBELOR.Windows.Media.Imaging
{
    /// <summary>
    /// Writes an element as a one-page XPS document to a stream.
    /// </summary>
    class XpsExporter
    {
        FrameworkElement element;
        Stream output;

        public XpsExporter(FrameworkElement exportedElement, Stream output)
        {
            element = exportedElement;
            this.output = output;
        }

        public void Export()
        {
            // The package is not disposed by a using block; the finally below closes it.
            Package package = Package.Open(output, FileMode.Create, FileAccess.ReadWrite);
            try
            {
                // Disposing the document at the end of this block happens before the package is
                // closed in the finally.
                using (XpsDocument document = new XpsDocument(package))
                {
                    XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(document);
                    writer.Write(element);
                }
            }
            finally
            {
                package.Close();
            }
        }
    }
}

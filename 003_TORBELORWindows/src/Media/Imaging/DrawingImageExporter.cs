/*
 * Renders a FrameworkElement to a PNG, adds it to the package as xl\media\image1.png, and writes
 * the xl\drawings\drawing1.xml part that places that picture at the top-left cell of a sheet.
 * Export first saves the image, which also records the png extension for the content types part.
 * It then registers a relationship from the drawing to the image, and finally writes the DrawingML
 * that refers to the image by relationship id. Registering needs an active relations exporter, so
 * Export has to run through the writer's AddXmlContentWithRelationsToPackage.
 */
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace TORBELOR.Windows.Media.Imaging
{
    internal class DrawingImageExporter : OpenXmlPartExporterBase
    {
        /// <summary>
        /// English Metric Units per pixel: 914400 EMU per inch divided by 96 pixels per inch gives
        /// 9525.
        /// </summary>
        const int EmuPixelMultiplier = 9525;
        /// <summary>
        /// The same id goes into the relationships part and into the blip's r:embed attribute,
        /// which is how the drawing finds its image.
        /// </summary>
        const string ImageRelationshipID = "rImage";
        const string MainDrawingMLPrefix = "a";
        const string XdrDrawingMLPrefix = "xdr";
        const string RelationshipsPrefix = "r";
        const string SpreadsheetDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
        const string MainDrawingMLNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";
        const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        /// <summary>
        /// The element that gets rendered; only the two-argument constructor sets it.
        /// </summary>
        FrameworkElement element;

        public DrawingImageExporter(ExcelMLExporter writer)
            : base(writer) { }

        public DrawingImageExporter(ExcelMLExporter writer, FrameworkElement exportedElement)
            : base(writer)
        {
            element = exportedElement;
        }

        public override string PartPath
        {
            get
            {
                return @"xl\drawings\drawing1.xml";
            }
        }

        public override void Export()
        {
            BitmapSource bitmapSource;
            string imageExtension;
            ExportImageFile(out bitmapSource, out imageExtension);

            // The target is relative to the drawing's folder: from xl\drawings,
            // ../media/image1.png reaches the file saved as xl\media\image1.png.
            string imageTarget = string.Format("../media/image1.{0}", imageExtension);
            Writer.RegisterPartRelationship(ImageRelationshipID,
                                            "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image",
                                            imageTarget);

            Writer.WriteStartElement(XdrDrawingMLPrefix, "wsDr", SpreadsheetDrawingNamespace);
            Writer.WriteAttributeString("xmlns", MainDrawingMLPrefix, null, MainDrawingMLNamespace);
            // A oneCellAnchor pins the picture's top-left corner to column 0, row 0 with no offset
            // and gives its size directly in ext, so the picture keeps that size regardless of
            // cell sizes.
            Writer.WriteStartElement(XdrDrawingMLPrefix, "oneCellAnchor", null);
            Writer.WriteStartElement(XdrDrawingMLPrefix, "from", null);
            Writer.WriteElementString(XdrDrawingMLPrefix, "col", null, "0");
            Writer.WriteElementString(XdrDrawingMLPrefix, "colOff", null, "0");
            Writer.WriteElementString(XdrDrawingMLPrefix, "row", null, "0");
            Writer.WriteElementString(XdrDrawingMLPrefix, "rowOff", null, "0");
            Writer.WriteEndElement();
            Writer.WriteStartElement(XdrDrawingMLPrefix, "ext", null);
            // Converts the pixel size to EMU: a 200 by 100 pixel image gives cx 1905000 and cy
            // 952500.
            int cx = (int)(bitmapSource.PixelWidth * (double)EmuPixelMultiplier);
            int cy = (int)(bitmapSource.PixelHeight * (double)EmuPixelMultiplier);
            Writer.WriteAttributeString("cx", cx.ToString());
            Writer.WriteAttributeString("cy", cy.ToString());
            Writer.WriteEndElement();
            Writer.WriteStartElement(XdrDrawingMLPrefix, "pic", null);
            Writer.WriteStartElement(XdrDrawingMLPrefix, "nvPicPr", null);
            Writer.WriteStartElement(XdrDrawingMLPrefix, "cNvPr", null);
            Writer.WriteAttributeString("id", "2");
            Writer.WriteAttributeString("name", "Image 1");
            Writer.WriteAttributeString("descr", "Chart Image");
            Writer.WriteEndElement();
            Writer.WriteStartElement(XdrDrawingMLPrefix, "cNvPicPr", null);
            Writer.WriteStartElement(MainDrawingMLPrefix, "picLocks", null);
            Writer.WriteAttributeString("noChangeAspect", "1");
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteStartElement(XdrDrawingMLPrefix, "blipFill", null);
            Writer.WriteStartElement(MainDrawingMLPrefix, "blip", null);
            Writer.WriteAttributeString(RelationshipsPrefix, "embed",
                                        RelationshipsNamespace, ImageRelationshipID);
            Writer.WriteAttributeString("cstate", "print");
            Writer.WriteEndElement();
            // A stretch with an empty fillRect fills the whole frame with the image. Passing null
            // as the value writes the element with no content.
            Writer.WriteStartElement(MainDrawingMLPrefix, "stretch", null);
            Writer.WriteElementString(MainDrawingMLPrefix, "fillRect", null, null);
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteStartElement(XdrDrawingMLPrefix, "spPr", null);
            Writer.WriteStartElement(MainDrawingMLPrefix, "prstGeom", null);
            Writer.WriteAttributeString("prst", "rect");
            Writer.WriteElementString(MainDrawingMLPrefix, "avLst", null, null);
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteElementString(XdrDrawingMLPrefix, "clientData",
                                        null, null);
            Writer.WriteEndElement();
            Writer.WriteEndElement();
        }

        private void ExportImageFile(out BitmapSource image, out string imageExtension)
        {
            image = ExportHelper.GetElementImage(element);

            BitmapEncoder bitmapEncoder = new PngBitmapEncoder();
            bitmapEncoder.Frames.Add(BitmapFrame.Create(image));
            // The encoder's first listed file extension, without its leading dot, names both the
            // stored file and the content type default. For the PNG encoder this gives png.
            imageExtension = bitmapEncoder.CodecInfo.FileExtensions.Split(',')[0].TrimStart('.');
            Writer.RegisterExtensionUsage(imageExtension);

            using (MemoryStream stream = new MemoryStream())
            {
                bitmapEncoder.Save(stream);
                // The stream is rewound to the start before it is handed to the package, so the
                // whole encoded image is read.
                stream.Seek(0L, SeekOrigin.Begin);

                Writer.AddPartToPackage(stream, string.Format(@"xl\media\image1.{0}", imageExtension));
            }
        }
    }
}

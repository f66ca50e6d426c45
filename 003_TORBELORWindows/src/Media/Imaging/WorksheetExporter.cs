/*
 * Writes the single worksheet part. The sheet itself is empty: an empty sheetData, dimension A1
 * and selection A1. It carries page settings and a reference to the drawing that holds the
 * exported image. Before writing, it registers the rDrawing relationship to
 * ../drawings/drawing1.xml, which resolves from xl/worksheets to xl/drawings/drawing1.xml. The
 * closing drawing element uses the same id, and that link is how the picture is attached to the
 * sheet. Children are written in the sequence the SpreadsheetML worksheet schema fixes, so any new
 * element must go in its schema position.
 */
using System.Windows;

namespace TORBELOR.Windows.Media.Imaging
{
    class WorksheetExporter : OpenXmlPartExporterBase
    {
        const string DrawingRelationshipID = "rDrawing";
        const string RelationshipsPrefix = "r";
        const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        const string DefaultNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        public WorksheetExporter(ExcelMLExporter writer) : base(writer) { }

        public override string PartPath
        {
            get { return "xl\\worksheets\\sheet1.xml"; }
        }

        public override void Export()
        {
            // The target is relative to this part's folder, hence the "../" step up to xl.
            Writer.RegisterPartRelationship(DrawingRelationshipID, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/drawing", "../drawings/drawing1.xml");

            Writer.WriteStartElement("worksheet", DefaultNamespace);
            // Declares the r prefix used by the r:id attribute on the drawing element.
            Writer.WriteAttributeString("xmlns", RelationshipsPrefix, null, RelationshipsNamespace);
            Writer.WriteStartElement("dimension");
            Writer.WriteAttributeString("ref", "A1");
            Writer.WriteEndElement();

            Writer.WriteStartElement("sheetViews");

            Writer.WriteStartElement("sheetView");

            // Marks this sheet as the selected tab in workbook view 0, the single view
            // WorkbookExporter writes.
            Writer.WriteAttributeString("tabSelected", "1");
            Writer.WriteAttributeString("workbookViewId", "0");

            Writer.WriteStartElement("selection");

            Writer.WriteAttributeString("activeCell", "A1");
            Writer.WriteAttributeString("sqref", "A1");

            Writer.WriteEndElement();
            // These two calls close sheetView and then sheetViews; selection was closed on the
            // line before.
            Writer.WriteEndElement();    
            Writer.WriteEndElement();

            Writer.WriteStartElement("sheetFormatPr");
            Writer.WriteAttributeString("defaultRowHeight", "15");
            Writer.WriteEndElement();

            // An empty sheetData element is still written because the worksheet has no cells.
            Writer.WriteElementString("sheetData", null);

            Writer.WriteStartElement("pageMargins");
            // SpreadsheetML page margins are given in inches.
            Writer.WriteAttributeString("left", "0.7");
            Writer.WriteAttributeString("right", "0.7");
            Writer.WriteAttributeString("top", "0.75");
            Writer.WriteAttributeString("bottom", "0.75");
            Writer.WriteAttributeString("header", "0.3");
            Writer.WriteAttributeString("footer", "0.3");
            Writer.WriteEndElement();

            Writer.WriteStartElement("pageSetup");
            Writer.WriteAttributeString("paperSize", "9");
            Writer.WriteAttributeString("orientation", "portrait");

            Writer.WriteAttributeString("horizontalDpi", "180");
            Writer.WriteAttributeString("verticalDpi", "180");
            
            Writer.WriteEndElement();

            Writer.WriteStartElement("drawing");
            // Uses the same id as the relationship registered at the start of Export.
            Writer.WriteAttributeString("r", "id", null, DrawingRelationshipID);
            Writer.WriteEndElement();

            Writer.WriteEndElement();
        }
    }
}

/*
 * Writes the workbook part, which lists a single sheet. Before writing any XML, it registers two
 * relationships on the shared writer, one to the styles part and one to the worksheet. The sheet
 * element's r:id and the worksheet relationship both use SheetRelationshipID, and that shared id
 * is what connects the sheet entry to worksheets/sheet1.xml. Relationship targets are relative to
 * the xl folder that holds this part.
 */
using System.Windows;

namespace TORBELOR.Windows.Media.Imaging
{
    class WorkbookExporter : OpenXmlPartExporterBase
    {
        const string SheetRelationshipID = "rSheet";
        const string RelationshipsPrefix = "r";
        const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        const string DefaultNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        public WorkbookExporter(ExcelMLExporter writer)
            : base(writer)
        {
        }

        public override string PartPath
        {
            get { return "xl\\workbook.xml"; }
        }

        public override void Export()
        {
            // Both relationships are registered before the XML is written. "styles.xml" resolves
            // to xl/styles.xml, and "worksheets/sheet1.xml" resolves to the path WorksheetExporter
            // writes to.
            Writer.RegisterPartRelationship("rStyle", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles", "styles.xml");
            Writer.RegisterPartRelationship(SheetRelationshipID, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet", "worksheets/sheet1.xml");

            Writer.WriteStartElement("workbook", DefaultNamespace);
            // Declares the r prefix on the root so that the r:id attribute written on the sheet
            // element resolves to the relationships namespace.
            Writer.WriteAttributeString("xmlns", RelationshipsPrefix, null, RelationshipsNamespace);
            Writer.WriteStartElement("fileVersion");
            Writer.WriteAttributeString("appName", "xl");
            Writer.WriteAttributeString("lastEdited", "4");
            Writer.WriteAttributeString("lowestEdited", "4");
            Writer.WriteAttributeString("rupBuild", "4506");
            Writer.WriteEndElement();

            Writer.WriteStartElement("workbookPr");
            Writer.WriteAttributeString("filterPrivacy", "1");
            Writer.WriteAttributeString("defaultThemeVersion", "124226");
            Writer.WriteEndElement();

            Writer.WriteStartElement("bookViews");
            Writer.WriteStartElement("workbookView");
            Writer.WriteAttributeString("xWindow", "120");
            Writer.WriteAttributeString("yWindow", "105");
            Writer.WriteAttributeString("windowWidth", "15120");
            Writer.WriteAttributeString("windowHeight", "8010");
            Writer.WriteEndElement();
            Writer.WriteEndElement();

            // There is exactly one sheet, named "1" with sheetId 1, matching the single worksheet
            // part.
            Writer.WriteStartElement("sheets");
            Writer.WriteStartElement("sheet");
            Writer.WriteAttributeString("name", "1");
            Writer.WriteAttributeString("sheetId", "1");
            // Must equal the id registered for the worksheet relationship above; a mismatch would
            // leave the sheet without its part.
            Writer.WriteAttributeString("r", "id", null, SheetRelationshipID);
            Writer.WriteEndElement();
            Writer.WriteEndElement();

            Writer.WriteStartElement("calcPr");
            Writer.WriteAttributeString("calcId", "125725");
            Writer.WriteEndElement();

            Writer.WriteEndElement();
        }
    }
}

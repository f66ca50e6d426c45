/*
 * Writes the workbook's styles part as a fixed, minimal SpreadsheetML stylesheet. It contains one
 * font, two fills, one border, one cell-style format, one cell format and one named style, plus
 * empty differential and table-style lists. Each count attribute equals the number of children
 * written after it. The zero-based ids in the xf elements all point at the first entry of each
 * list. Adding an entry therefore means raising its count and, where needed, the ids that should
 * refer to it. Every element opened on the shared Writer is closed in reverse order.
 */
using System.Windows;

namespace TORBELOR.Windows.Media.Imaging
{
    /// <summary>
    /// Registers no relationships, which is why ExcelMLExporter adds it without the relations step.
    /// </summary>
    class StylesExporter : OpenXmlPartExporterBase
    {
        const string DefaultNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

        public StylesExporter(OpenXmlExporterBase writer)
            : base(writer)
        {
        }

        public override string PartPath
        {
            // The workbook's styles relationship targets "styles.xml" relative to the xl folder,
            // which is this part.
            get { return "xl\\styles.xml"; }
        }

        public override void Export()
        {
            Writer.WriteStartElement("styleSheet", DefaultNamespace);

            Writer.WriteStartElement("fonts");
            // Count 1 matches the single font element written below.
            Writer.WriteAttributeString("count", "1");
            Writer.WriteStartElement("font");

            Writer.WriteStartElement("sz");
            Writer.WriteAttributeString("val", "11");
            Writer.WriteEndElement();

            Writer.WriteStartElement("color");
            Writer.WriteAttributeString("theme", "1");
            Writer.WriteEndElement();

            Writer.WriteStartElement("name");
            Writer.WriteAttributeString("val", "Calibri");
            Writer.WriteEndElement();

            Writer.WriteStartElement("family");
            Writer.WriteAttributeString("val", "2");
            Writer.WriteEndElement();

            Writer.WriteStartElement("charset");
            Writer.WriteAttributeString("val", "204");
            Writer.WriteEndElement();

            Writer.WriteStartElement("scheme");
            Writer.WriteAttributeString("val", "minor");
            Writer.WriteEndElement();

            // The first call closes font, the second closes fonts.
            Writer.WriteEndElement();
            Writer.WriteEndElement();

            Writer.WriteStartElement("fills");
            // Count 2 covers both fill entries below, none and gray125. The xf entries use fill 0.
            Writer.WriteAttributeString("count", "2");

            Writer.WriteStartElement("fill");
            Writer.WriteStartElement("patternFill");
            Writer.WriteAttributeString("patternType", "none");
            Writer.WriteEndElement();
            Writer.WriteEndElement();

            Writer.WriteStartElement("fill");
            Writer.WriteStartElement("patternFill");
            Writer.WriteAttributeString("patternType", "gray125");
            Writer.WriteEndElement();
            Writer.WriteEndElement();

            Writer.WriteEndElement();

            Writer.WriteStartElement("borders");
            Writer.WriteAttributeString("count", "1");
            Writer.WriteStartElement("border");

            // WriteElementString with a null value writes each side as an empty element.
            Writer.WriteElementString("left", null);
            Writer.WriteElementString("right", null);
            Writer.WriteElementString("top", null);
            Writer.WriteElementString("bottom", null);
            Writer.WriteElementString("diagonal", null);

            Writer.WriteEndElement();
            Writer.WriteEndElement();

            Writer.WriteStartElement("cellStyleXfs");
            Writer.WriteAttributeString("count", "1");
            Writer.WriteStartElement("xf");
            // Ids 0 refer to the single font, the first fill and the single border above.
            Writer.WriteAttributeString("numFmtId", "0");
            Writer.WriteAttributeString("fontId", "0");
            Writer.WriteAttributeString("fillId", "0");
            Writer.WriteAttributeString("borderId", "0");
            Writer.WriteEndElement();
            Writer.WriteEndElement();

            Writer.WriteStartElement("cellXfs");
            Writer.WriteAttributeString("count", "1");

            Writer.WriteStartElement("xf");
            Writer.WriteAttributeString("numFmtId", "0");
            Writer.WriteAttributeString("fontId", "0");
            Writer.WriteAttributeString("fillId", "0");
            Writer.WriteAttributeString("borderId", "0");
            // xfId 0 links this cell format to the single entry in cellStyleXfs.
            Writer.WriteAttributeString("xfId", "0");
            Writer.WriteEndElement();

            Writer.WriteEndElement();

            Writer.WriteStartElement("cellStyles");

            Writer.WriteAttributeString("count", "1");

            Writer.WriteStartElement("cellStyle");
            Writer.WriteAttributeString("name", "Default");
            // The named style also points at cell-style format 0.
            Writer.WriteAttributeString("xfId", "0");
            Writer.WriteAttributeString("builtinId", "0");
            Writer.WriteEndElement();

            Writer.WriteEndElement();

            Writer.WriteStartElement("dxfs");
            // A zero count with no child elements keeps the list present but empty.
            Writer.WriteAttributeString("count", "0");
            Writer.WriteEndElement();

            Writer.WriteStartElement("tableStyles");
            Writer.WriteAttributeString("count", "0");
            Writer.WriteAttributeString("defaultTableStyle", "TableStyleMedium9");
            Writer.WriteAttributeString("defaultPivotStyle", "PivotStyleLight16");
            Writer.WriteEndElement();

            // Closes styleSheet, the root opened first.
            Writer.WriteEndElement();
        }
    }
}

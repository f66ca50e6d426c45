/*
 * Writes the docProps\app.xml part of a spreadsheet package, holding the extended properties that
 * name the creating application and list the workbook's sheets. Every value is fixed text, so the
 * part is identical on each export. The Writer must already point at an open XML writer when
 * Export runs.
 */
namespace TORBELOR.Windows.Media.Imaging
{
    internal class AppPartExporter : OpenXmlPartExporterBase
    {
        const string VtPrefix = "vt";
        const string VTypesNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        const string DefaultNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";

        public AppPartExporter(ExcelMLExporter writer)
            : base(writer) { }

        public override string PartPath
        {
            get { return @"docProps\app.xml"; }
        }

        public override void Export()
        {
            // The root is in the extended-properties namespace and declares the vt prefix used by
            // the vector and variant elements below.
            Writer.WriteStartElement("Properties", DefaultNamespace);
            Writer.WriteAttributeString("xmlns", VtPrefix, null, VTypesNamespace);
            Writer.WriteElementString("Application", "Microsoft Excel");
            Writer.WriteElementString("DocSecurity", "0");
            Writer.WriteElementString("ScaleCrop", "false");
            // HeadingPairs holds one pair, a label and a count, so its vector size of 2 equals the
            // two variant children written. TitlesOfParts then lists the 1 name that count
            // promises, and its size of 1 matches that single lpstr.
            Writer.WriteStartElement("HeadingPairs");
            Writer.WriteStartElement(VtPrefix, "vector", null);
            Writer.WriteAttributeString("baseType", "variant");
            Writer.WriteAttributeString("size", "2");
            Writer.WriteStartElement(VtPrefix, "variant", null);
            Writer.WriteElementString(VtPrefix, "lpstr", null, "Sheets");
            Writer.WriteEndElement();
            Writer.WriteStartElement(VtPrefix, "variant", null);
            Writer.WriteElementString(VtPrefix, "i4", null, "1");
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteStartElement("TitlesOfParts");
            Writer.WriteStartElement(VtPrefix, "vector", null);
            Writer.WriteAttributeString("baseType", "lpstr");
            Writer.WriteAttributeString("size", "1");
            Writer.WriteElementString(VtPrefix, "lpstr", null, "1");
            Writer.WriteEndElement();
            Writer.WriteEndElement();
            Writer.WriteElementString("Company", string.Empty);
            Writer.WriteElementString("LinksUpToDate", "false");
            Writer.WriteElementString("SharedDoc", "false");
            Writer.WriteElementString("HyperlinksChanged", "false");
            Writer.WriteElementString("AppVersion", "12.0000");
            Writer.WriteEndElement();
        }
    }
}

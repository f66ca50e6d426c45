/*
 * Writes the docProps\core.xml part holding the package's core properties: an empty creator and
 * last-modified-by, and fixed created and modified timestamps rather than the time of export. The
 * root element binds the cp prefix itself and declares the dc, dcterms, dcmitype and xsi prefixes,
 * so the child elements and attributes below can use them.
 */
namespace TORBELOR.Windows.Media.Imaging
{
    internal class CorePartExporter : OpenXmlPartExporterBase
    {
        const string CpPrefix = "cp";
        const string DcPrefix = "dc";
        const string DctermsPrefix = "dcterms";
        const string DcmitypePrefix = "dcmitype";
        const string XsiPrefix = "xsi";
        const string CorePropertiesNamespace = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
        const string DcNamespace = "http://purl.org/dc/elements/1.1/";
        const string DctermsNamespace = "http://purl.org/dc/terms/";
        const string DcmitypeNamespace = "http://purl.org/dc/dcmitype/";
        const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        public CorePartExporter(ExcelMLExporter writer)
            : base(writer) { }

        public override string PartPath
        {
            get { return @"docProps\core.xml"; }
        }

        public override void Export()
        {
            Writer.WriteStartElement(CpPrefix,
                                    "coreProperties",
                                    CorePropertiesNamespace);
            Writer.WriteAttributeString("xmlns", DcPrefix, null, DcNamespace);
            Writer.WriteAttributeString("xmlns", DctermsPrefix, null, DctermsNamespace);
            Writer.WriteAttributeString("xmlns", DcmitypePrefix, null, DcmitypeNamespace);
            Writer.WriteAttributeString("xmlns", XsiPrefix, null, XsiNamespace);
            // Passing null as the namespace lets the writer resolve the prefix from the
            // declaration on the root.
            Writer.WriteElementString(DcPrefix, "creator", null, string.Empty);
            Writer.WriteElementString(CpPrefix, "lastModifiedBy", null, string.Empty);
            Writer.WriteStartElement(DctermsPrefix, "created", null);
            // The xsi:type value names the W3CDTF date format through the dcterms prefix, which
            // resolves only because the root declares it. The text that follows must keep that
            // format.
            Writer.WriteAttributeString(XsiPrefix, "type", null,
                                        "dcterms:W3CDTF");
            Writer.WriteString("2006-09-28T05:33:49Z");
            Writer.WriteEndElement();
            Writer.WriteStartElement(DctermsPrefix, "modified", null);
            Writer.WriteAttributeString(XsiPrefix, "type", null,
                                        "dcterms:W3CDTF");
            Writer.WriteString("2009-07-03T09:20:46Z");
            Writer.WriteEndElement();
            Writer.WriteEndElement();
        }
    }
}

/*
 * Writes the package's [Content_Types].xml: one Default entry per file extension the exporter
 * registered as used, then one Override per part added through AddOverride. Defaults are read from
 * the writer at Export time, so this part has to be exported after every part that registers an
 * extension.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Media.Imaging
{
    internal class ContentTypesExporter : OpenXmlPartExporterBase
    {
        public ContentTypesExporter(OpenXmlExporterBase writer)
            : base(writer)
        { }

        public override string PartPath
        {
            get { return "[Content_Types].xml"; }
        }

        /// <summary>
        /// Overrides are written in the order they were added, and duplicates are kept.
        /// </summary>
        List<KeyValuePair<string, string>> overrides = new List<KeyValuePair<string, string>>();

        public override void Export()
        {
            Writer.WriteStartElement("Types",
                                    "http://schemas.openxmlformats.org/package/2006/content-types");
            ExportContentTypeDefaults();
            ExportContentTypeOverrides();
            Writer.WriteEndElement();
        }

        public void AddOverride(string partName, string contentType)
        {
            overrides.Add(new KeyValuePair<string, string>(partName, contentType));
        }

        void ExportContentTypeDefaults()
        {
            // Each extension must be a key in the OpenXmlHelper table, or the lookup throws.
            foreach (string extension in Writer.GetUsedExtensions())
            {
                Writer.WriteWmlContentTypeDefault(extension,
                                                OpenXmlHelper.GetContentTypeByExtension(extension));
            }
        }

        void ExportContentTypeOverrides()
        {
            foreach (KeyValuePair<string, string> pair in overrides)
            {
                Writer.WriteWmlContentTypeOverride(pair.Key, pair.Value);
            }
        }
    }
}

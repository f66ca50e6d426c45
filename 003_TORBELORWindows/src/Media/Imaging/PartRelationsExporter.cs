/*
 * Collects the relationships that one part registers and writes them as that part's .rels file: a
 * Relationships element with one entry per registered relation, in the order they were added.
 */
using System.Collections.Generic;
using System.IO;

namespace TORBELOR.Windows.Media.Imaging
{
    internal class PartRelationsExporter : OpenXmlPartExporterBase
    {
        OpenXmlPartExporterBase part;
        const string DefaultNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";
        List<PartRelationship> relations = new List<PartRelationship>();

        public PartRelationsExporter(OpenXmlExporterBase writer, OpenXmlPartExporterBase part)
            : base(writer)
        {
            this.part = part;
        }

        public override string PartPath
        {
            get
            {
                // The .rels file sits in a _rels folder beside the part, so
                // xl\drawings\drawing1.xml gives xl\drawings\_rels\drawing1.xml.rels.
                string partFolder = System.IO.Path.GetDirectoryName(part.PartPath);
                string partFilename = System.IO.Path.GetFileName(part.PartPath);
                return string.Format(@"{0}\_rels\{1}.rels", partFolder, partFilename);
            }
        }

        /// <summary>
        /// Lets the caller skip writing an empty .rels part.
        /// </summary>
        public bool HasRelations { get { return relations.Count > 0; } }

        public override void Export()
        {
            Writer.WriteStartElement("Relationships", DefaultNamespace);
            foreach (PartRelationship relation in relations)
            {
                Writer.WriteWmlPartRelationship(relation);
            }
            Writer.WriteEndElement();
        }

        public void AddRelation(PartRelationship relation)
        {
            relations.Add(relation);
        }
    }
}

/*
 * Base for exporters that build an Open XML package as a zip archive written to the output stream.
 * A subclass's Export passes part exporters to AddXmlContentToPackage or
 * AddXmlContentWithRelationsToPackage. Each part's Export then writes through the Write methods
 * here, which forward to currentContentWriter, and it may also register relationships, extensions
 * and extra streams. The current writer and relations exporter are shared state that is set only
 * during those calls, so part exporters are produced one at a time, in the order the subclass
 * chooses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;

using TORBELOR.Windows.Media.Imaging.Zip;

namespace TORBELOR.Windows.Media.Imaging
{
    internal abstract class OpenXmlExporterBase
    {
        ZipPackage package;
        /// <summary>
        /// File extensions of the stored parts, kept as a set so that each extension yields only
        /// one content type default.
        /// </summary>
        HashSet<string> usedExtensions;
        FrameworkElement element;
        /// <summary>
        /// Set by AddXmlContentToPackage to the writer of the part being produced; every Write
        /// method depends on it.
        /// </summary>
        XmlWriter currentContentWriter;
        /// <summary>
        /// Collects relationships for the part currently being exported, and is null outside
        /// AddXmlContentWithRelationsToPackage.
        /// </summary>
        PartRelationsExporter currentRelationsExporter;

        public OpenXmlExporterBase(FrameworkElement exportedElement, Stream output)
        {
            element = exportedElement;
            package = ZipPackage.Create(output);
            usedExtensions = new HashSet<string>();
        }

        public abstract void Export();

        protected ZipPackage Package { get { return package; } }

        protected FrameworkElement ExportedElement { get { return element; } }

        public IEnumerable<string> GetUsedExtensions()
        {
            return usedExtensions;
        }

        /// <summary>
        /// Valid only while a part is being exported with relations; the relationship goes into
        /// that part's .rels.
        /// </summary>
        public void RegisterPartRelationship(string id, string type, string target)
        {
            currentRelationsExporter.AddRelation(new PartRelationship(id, type, target));
        }

        public void WriteWmlContentTypeDefault(string extension, string contentType)
        {
            // The finally block closes the element even if an attribute write throws, so the
            // surrounding XML is not left with an open element.
            currentContentWriter.WriteStartElement("Default");
            try
            {
                currentContentWriter.WriteAttributeString("Extension", extension);
                currentContentWriter.WriteAttributeString("ContentType", contentType);
            }
            finally
            {
                currentContentWriter.WriteEndElement();
            }
        }

        public void WriteWmlContentTypeOverride(string partName, string contentType)
        {
            currentContentWriter.WriteStartElement("Override");
            try
            {
                currentContentWriter.WriteAttributeString("PartName", partName);
                currentContentWriter.WriteAttributeString("ContentType", contentType);
            }
            finally
            {
                currentContentWriter.WriteEndElement();
            }
        }

        public void WriteWmlPartRelationship(PartRelationship relation)
        {
            currentContentWriter.WriteStartElement("Relationship");
            try
            {
                currentContentWriter.WriteAttributeString("Id", relation.ID);
                currentContentWriter.WriteAttributeString("Type", relation.Type);
                currentContentWriter.WriteAttributeString("Target", relation.Target);
                // Hyperlink relationships point outside the package, so only they get TargetMode
                // External.
                if (relation.Type == "http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink")
                {
                    currentContentWriter.WriteAttributeString("TargetMode",
                                                            "External");
                }
            }
            finally
            {
                currentContentWriter.WriteEndElement();
            }
        }

        public void WriteString(string content)
        {
            currentContentWriter.WriteString(content);
        }

        public void WriteStartElement(string localName)
        {
            currentContentWriter.WriteStartElement(localName);
        }

        public void WriteStartElement(string localName, string ns)
        {
            currentContentWriter.WriteStartElement(localName, ns);
        }

        public void WriteStartElement(string prefix, string localName, string ns)
        {
            currentContentWriter.WriteStartElement(prefix, localName, ns);
        }

        public void WriteEndElement()
        {
            currentContentWriter.WriteEndElement();
        }

        public void WriteElementString(string localName, string value)
        {
            currentContentWriter.WriteElementString(localName, value);
        }

        public void WriteElementString(string prefix, string localName, string ns, string value)
        {
            currentContentWriter.WriteElementString(prefix, localName, ns, value);
        }

        public void WriteAttributeString(string localName, string value)
        {
            currentContentWriter.WriteAttributeString(localName, value);
        }

        public void WriteAttributeString(string prefix, string localName, string ns, string value)
        {
            currentContentWriter.WriteAttributeString(prefix, localName, ns, value);
        }

        /// <summary>
        /// Every stream is stored deflated and stamped with the current local time.
        /// </summary>
        public void AddPartToPackage(Stream partStream, string partPath)
        {
            package.AddStream(ZipCompression.Deflated, partPath, partStream, DateTime.Now);
        }

        public void RegisterExtensionUsage(string contentType)
        {
            usedExtensions.Add(contentType);
        }

        protected void AddXmlContentWithRelationsToPackage(OpenXmlPartExporterBase exporter)
        {
            // The content part is exported first, so any RegisterPartRelationship calls it makes
            // fill this exporter. Its .rels part is written afterwards, only when something was
            // registered, and the field is then cleared.
            currentRelationsExporter = new PartRelationsExporter(this, exporter);

            AddXmlContentToPackage(exporter);
            if (currentRelationsExporter.HasRelations == true)
            {
                AddXmlContentToPackage(currentRelationsExporter);
            }

            currentRelationsExporter = null;
        }

        protected void AddXmlContentToPackage(OpenXmlPartExporterBase exporter)
        {
            Stream stream;
            using (MemoryStream memoryStream = new MemoryStream())
            using (StreamWriter sw = new StreamWriter(memoryStream))
            using (XmlWriter w = XmlWriter.Create(sw))
            {
                currentContentWriter = w;
                exporter.Export();
                // Flushing pushes the buffered XML through to memoryStream before its Length is
                // read; without it the stored part could be cut short.
                w.Flush();
                // A new stream over the same buffer, limited to Length, stays readable after the
                // using block disposes the writers, and it starts at position 0 for the package to
                // read.
                stream = new MemoryStream(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
            }
            AddPartToPackage(stream, exporter.PartPath);
        }
    }
}

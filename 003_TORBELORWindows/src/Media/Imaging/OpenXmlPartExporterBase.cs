/*
 * Base for one package part: Export writes XML through the shared Writer, and PartPath names where
 * the resulting stream is stored.
 */
namespace TORBELOR.Windows.Media.Imaging
{
    internal abstract class OpenXmlPartExporterBase
    {
        public OpenXmlPartExporterBase(OpenXmlExporterBase writer)
        {
            Writer = writer;
        }

        public abstract string PartPath { get; }

        public abstract void Export();

        protected OpenXmlExporterBase Writer { get; private set; }
    }
}

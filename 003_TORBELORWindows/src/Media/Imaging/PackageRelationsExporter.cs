/*
 * The relations exporter for the package root passes no owning part and fixes its path to
 * _rels\.rels instead of deriving one.
 */
namespace TORBELOR.Windows.Media.Imaging
{
    internal class PackageRelationsExporter : PartRelationsExporter
    {
        public PackageRelationsExporter(OpenXmlExporterBase writer)
            : base(writer, null)
        { }

        public override string PartPath
        {
            get { return @"_rels\.rels"; }
        }
    }
}

/*
 * Packages a WPF element as a SpreadsheetML workbook whose single sheet shows the element as a
 * drawing. Export runs a fixed sequence of part exporters against the shared package, each writing
 * one XML part and, for the first five, the relationships that part registered. It then writes the
 * package-level relationships and the content-types part, and closes the package last. The
 * relationships and content-type overrides name fixed part paths such as workbook.xml, sheet1.xml,
 * drawing1.xml and styles.xml, so they must stay in step with the PartPath values and relationship
 * targets of the part exporters.
 */
using System.Windows;
using System.IO;
using System.IO.Packaging;

namespace TORBELOR.Windows.Media.Imaging
{
    class ExcelMLExporter : OpenXmlExporterBase
    {
        public ExcelMLExporter(FrameworkElement exportedElement, Stream output)
            : base(exportedElement, output)
        {
            // Registers both extensions with the base before any part is written. Individual parts
            // get their content types through the overrides in ExportContentTypes.
            RegisterExtensionUsage("xml");
            RegisterExtensionUsage("rels");
        }

        public override void Export()
        {
            AddXmlContentWithRelationsToPackage(new WorkbookExporter(this));
            AddXmlContentWithRelationsToPackage(new WorksheetExporter(this));
            AddXmlContentWithRelationsToPackage(new DrawingImageExporter(this, ExportedElement));
            AddXmlContentWithRelationsToPackage(new AppPartExporter(this));
            AddXmlContentWithRelationsToPackage(new CorePartExporter(this));

            // Styles are added without the relations step because StylesExporter registers no
            // relationships.
            AddXmlContentToPackage(new StylesExporter(this));

            ExportPackageRelations();
            ExportContentTypes();

            // Closing comes after every part, the package relationships and the content types have
            // been added, so nothing is written into the package after it is closed.
            Package.Close(false);
        }

        void ExportPackageRelations()
        {
            PackageRelationsExporter exporter = new PackageRelationsExporter(this);
            // Targets are relative to the package root. The workbook target must match the path
            // WorkbookExporter writes to.
            PartRelationship workbook = new PartRelationship("rWorkbook",
                    "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument", "xl/workbook.xml");
            PartRelationship core = new PartRelationship("rCore",
                "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties", "docProps/core.xml");
            PartRelationship app = new PartRelationship("rApp",
                "http://schemas.openxmlformats.org/officeDocument/2006/relationships/extended-properties", "docProps/app.xml");
            exporter.AddRelation(workbook);
            exporter.AddRelation(core);
            exporter.AddRelation(app);
            AddXmlContentToPackage(exporter);
        }

        void ExportContentTypes()
        {
            ContentTypesExporter exporter = new ContentTypesExporter(this);

            // Each override pairs one part name, rooted at "/", with its content type. A part
            // whose path changes needs its override changed too.
            exporter.AddOverride("/docProps/core.xml",
                "application/vnd.openxmlformats-package.core-properties+xml");
            exporter.AddOverride("/xl/drawings/drawing1.xml",
                "application/vnd.openxmlformats-officedocument.drawing+xml");
            exporter.AddOverride("/xl/styles.xml",
                "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml");
            exporter.AddOverride("/xl/workbook.xml",
                "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
            exporter.AddOverride("/xl/worksheets/sheet1.xml",
                "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");

            AddXmlContentToPackage(exporter);
        }
    }
}

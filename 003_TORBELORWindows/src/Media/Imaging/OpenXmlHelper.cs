/*
 * Maps file extensions to the content types written as Default entries in [Content_Types].xml.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Media.Imaging
{
    internal static class OpenXmlHelper
    {
        /// <summary>
        /// Lookup is by exact, case-sensitive key, so an extension missing from the table, such as
        /// jpg or PNG, throws KeyNotFoundException.
        /// </summary>
        public static string GetContentTypeByExtension(string extension)
        {
            return contentTypeDefinitions[extension];
        }

        static Dictionary<string, string> contentTypeDefinitions = new Dictionary<string, string> {
            {"xml", "application/vnd.openxmlformats-officedocument.extended-properties+xml"},
            {"rels", "application/vnd.openxmlformats-package.relationships+xml"},
            {"png", "image/png"},
            {"bmp", "image/bmp"},
            {"fdoc", "application/vnd.ms-package.xps-fixeddocument+xml"},
            {"fpage", "application/vnd.ms-package.xps-fixedpage+xml"},
            {"fdseq", "application/vnd.ms-package.xps-fixeddocumentsequence+xml"}
        };
    }
}

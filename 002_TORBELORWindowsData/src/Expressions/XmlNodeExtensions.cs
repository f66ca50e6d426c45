/*
 * Returns the inner text of a node's first child element with the given name.
 */
using System.Diagnostics;
using System.Globalization;
using System.Xml;

namespace TORBELOR.Windows.Data.Expressions
{
    public static class XmlNodeExtensions
    {
        public static string ChildElementInnerText(this XmlNode node, string childName)
        {
            var childElement = node[childName];

            // A missing child is traced and gives null rather than an exception.
            if (childElement == null)
            {
                Trace.WriteLine(string.Format(CultureInfo.CurrentCulture, "Child element with specified name: {0} cannot be found.", childName));
                return null;
            }

            return childElement.InnerText;
        }
    }
}

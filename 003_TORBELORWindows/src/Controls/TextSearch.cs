using System;
using System.Globalization;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Turns the value read from an item into the text that type-to-search compares.
    /// </summary>
    internal static class TextSearch
    {
        /// <summary>
        /// Gives the content of a content control, the text of a text block, the value's string
        /// form otherwise, and an empty string for null.
        /// </summary>
        public static string ConvertToPlainText(object value)
        {
            while (value is ContentControl)
            {
                value = ((ContentControl)value).Content;
            }

            var textBlock = value as TextBlock;
            if (textBlock != null)
            {
                return textBlock.Text;
            }

            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
        }
    }
}

using System;
using System.Globalization;
using System.Windows.Data;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    /// <summary>
    /// Gives the title of the OS window that hosts a window: its own title (values[0]) when it has
    /// one, otherwise the text of its header (values[1]).
    /// </summary>
    internal class WindowTileConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string title = values.Length > 0 ? values[0] as string : null;
            if (!string.IsNullOrEmpty(title))
            {
                return title;
            }

            object header = values.Length > 1 ? values[1] : null;
            return header != null ? header.ToString() : string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    /// <summary>
    /// Gives the background of the OS window that hosts a window: transparent when the window allows
    /// transparency (values[0]), otherwise its opaque window background (values[1]).
    /// </summary>
    internal class WindowBackgroundConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            bool allowTransparency = values.Length > 0 && values[0] is bool && (bool)values[0];
            Brush opaqueBackground = values.Length > 1 ? values[1] as Brush : null;
            return allowTransparency || opaqueBackground == null ? Brushes.Transparent : opaqueBackground;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

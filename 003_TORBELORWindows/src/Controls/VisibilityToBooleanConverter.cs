/*
 * Converts between Visibility and bool for two-way bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    public class VisibilityToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only Visibility.Visible gives true; Hidden, Collapsed, null or a value of another
            // type all give false.
            return value is Visibility && ((Visibility)value) == Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // False maps to Collapsed rather than Hidden. A value that is not a bool makes the
            // cast throw.
            return ((bool)value)
                ? Visibility.Visible
                : Visibility.Collapsed;
        }
    }
}

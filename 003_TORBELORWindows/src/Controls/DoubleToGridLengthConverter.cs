/*
 * Turns a double into a pixel GridLength of that size, and turns null into a zero length. Any
 * other value type fails the cast, and GridLength rejects negative or non-finite numbers.
 * Converting back always throws NotSupportedException.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Globalization;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    public class DoubleToGridLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return new GridLength(0);

            return new GridLength((double)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

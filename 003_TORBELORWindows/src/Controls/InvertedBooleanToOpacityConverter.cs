/*
 * Maps a boolean to an opacity returned as a double: 0 for true and 1 for false. The unguarded cast
 * throws on null or any non-bool value. ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// This converter inverts the boolean "value" and communicates to the user an opacity value
    /// that corresponds to IsEnabled.
    /// The inverse of false yields the opacity corresponding to IsEnabled true
    /// and visa versa.
    /// </summary>
    public class InvertedBooleanToOpacityConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return ((bool)value ? 0.0 : 1.0);
        }
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}

/*
 * Turns true into Collapsed and false into Visible. Any value that is not a bool, including null,
 * counts as false and gives Visible. ConvertBack returns true only for Visibility.Collapsed, so
 * both Visible and Hidden convert back to false, as does any non-Visibility value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// This converter inverts the boolean "value" and communicates to the user a visibility
    /// value that corresponds to IsVisible.
    /// The inverse of false yields the visibility corresponding to IsVisible true
    /// and visa versa.
    /// </summary>
    public class InvertedBooleanToVisibilityConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            bool val = false;
            if (value is bool)
            {
                val = (bool)value;
            }
            else if (value is bool?)
            {
                val = ((bool?)value).Value;
            }
            return (val ? Visibility.Collapsed : Visibility.Visible);
        }
        public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            return value is Visibility && ((Visibility)value) == Visibility.Collapsed;
        }
    }
}

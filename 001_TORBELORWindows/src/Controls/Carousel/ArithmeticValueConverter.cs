using System;
using System.Globalization;
using System.Windows.Data;

namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Represents a classic returning sum.
    /// 1) If parameter value is provided in binding as string the converter adds to this number the source value (must be of type double).
    /// 2) if the source value is double and the parameter is negative value the converter will substract the source value from the parameter value.
    /// </summary>
    public class ArithmeticValueConverter : IValueConverter
    {
        private readonly string invalidType = "Invalid Type Exception";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter == null)
            {
                throw new ArgumentException(this.invalidType, "parameter");
            }

            double doubleParam = 0;
            if (!double.TryParse((string)parameter, out doubleParam))
            {
                throw new ArgumentException(this.invalidType, "parameter");
            }

            if (!(value is double))
            {
                throw new ArgumentException(this.invalidType, "value");
            }

            if (doubleParam < 0)
            {
                return doubleParam - (double)value;
            }

            return doubleParam + (double)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

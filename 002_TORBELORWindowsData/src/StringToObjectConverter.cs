namespace TORBELOR.Windows.Data
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Represents a converter to convert a string value to an arbitrary type.
    /// The <see cref="TypeConverter"/> of the given object is used to retrieve the desired value;
    /// failing that will check if the given type supports the IConvertible interface and perform the conversion; 
    /// failing that, the default type value of the given type is returned.
    /// For example: type of double with provided value: "45.5", the returned value is 45.5;
    /// type of double with provided value: "Hello", the returned value is 0.0 (default double value).
    /// </summary>
    public class StringToObjectConverter : IValueConverter
    {
        /// <summary>
        /// Converts a string value to an arbitrary type.
        /// </summary>
        /// <param name="value">The incoming string to be converted; expected not null.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">The type of the desired object.</param>
        /// <param name="culture"><see cref="CultureInfo"/> used to convert the given value and produce the desired object.</param>
        /// <returns>
        /// A converted object from string value. If the value can not be converted
        /// to the desired type the default value of that type will be returned.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty((string)value))
            {
                return Binding.DoNothing;
            }
            Type type = (Type)parameter;
            return StringToObject(value, type, culture);
        }

        internal static object StringToObject(object value, Type type, CultureInfo culture)
        {
            object val = null;
            if (TryStringToObject(value, type, culture, out val))
            {
                return val;
            }
            return type.DefaultValue();
        }

        internal static bool TryStringToObject(object value, Type type, CultureInfo culture, out object returnValue)
        {
            returnValue = null;
            TypeConverter converter = TypeDescriptor.GetConverter(type);
            try
            {
                if (converter != null && converter.CanConvertFrom(value.GetType()))
                {
                    // handle common input cases, such as a hyphen, for which converstions would otherwise fail
                    if (type.IsNumericType() && value != null && value.ToString() == "-")
                    {
                        return true;
                    }
                    // call ConvertFrom and NOT ConvertTo to get data into the object
                    returnValue = converter.ConvertFrom(null, culture, value);
                    return true;
                }
                else
                {
                   returnValue = System.Convert.ChangeType(value, type, culture);
                }
                return true;
            }
            catch (FormatException)
            {
                // if there is exception (such as wrong pattern for double
                // we will return a 0 instead
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Converts an arbitrary type to a string value. 
        /// This converter does not perform this function and will simply return the given value.
        /// This method exists to satisfy the <see cref="IValueConverter"/> interface.
        /// </summary>
        /// <param name="value">The incoming value.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>The incoming value.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}

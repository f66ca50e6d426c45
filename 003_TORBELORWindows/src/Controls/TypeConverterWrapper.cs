/*
 * Adapts a TypeConverter to WPF's IValueConverter, converting in both directions when the
 * converter supports the types and otherwise passing the value through unchanged.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Data;

namespace TORBELOR.Windows.Controls {
    internal class TypeConverterWrapper : IValueConverter {
        private readonly TypeConverter typeConverter;

        public TypeConverterWrapper(TypeConverter typeConverter) {
            this.typeConverter = typeConverter;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
            if (this.typeConverter != null && this.typeConverter.CanConvertTo(targetType)) {
                return this.typeConverter.ConvertTo(null, culture, value, targetType);
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            // A null value has no type to convert from, so it is passed through.
            if (this.typeConverter != null && value != null && this.typeConverter.CanConvertFrom(value.GetType())) {
                return this.typeConverter.ConvertFrom(null, culture, value);
            }
            return value;
        }
    }
}

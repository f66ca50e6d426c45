/*
 * Turns a sequence of name/value pairs into an XML string with a Properties root and one Property
 * element per pair. Each element carries a Name attribute and, only when the value is not null, a
 * Value attribute. Values become text through a table of converters keyed by the value's runtime
 * type, filled once by the static constructor. Types not in the table fall back to
 * Convert.ToString. Every path uses the invariant culture, so the output does not change with the
 * machine's regional settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace TORBELOR.Windows.Automation.Peers {
    internal static class AutomationXmlSerializer {

        /// <summary>
        /// Lookup is by exact runtime type, so an enum or any other type not listed here goes to
        /// the Convert.ToString fallback. For example, an enum value is written as its member name.
        /// </summary>
        static Dictionary<Type, Func<object, string>> knownTypesSerializers;

        /// <summary>
        /// Runs once, before the first use of the class. Dictionary.Add throws on a repeated key,
        /// so each type can be registered only once.
        /// </summary>
        static AutomationXmlSerializer() {
            knownTypesSerializers = new Dictionary<Type, Func<object, string>>();
            knownTypesSerializers.Add(typeof(int), IntToString);
            knownTypesSerializers.Add(typeof(bool), BoolToString);
            knownTypesSerializers.Add(typeof(float), FloatToString);
            knownTypesSerializers.Add(typeof(double), DoubleToString);
            knownTypesSerializers.Add(typeof(decimal), DecimalToString);
            knownTypesSerializers.Add(typeof(DateTime), DateTimeToString);
            knownTypesSerializers.Add(typeof(TimeSpan), TimeSpanToString);

            knownTypesSerializers.Add(typeof(int?), NullableToString<int>(IntToString));
            knownTypesSerializers.Add(typeof(bool?), NullableToString<bool>(BoolToString));
            knownTypesSerializers.Add(typeof(float?), NullableToString<float>(FloatToString));
            knownTypesSerializers.Add(typeof(double?), NullableToString<double>(DoubleToString));
            knownTypesSerializers.Add(typeof(decimal?), NullableToString<decimal>(DecimalToString));
            knownTypesSerializers.Add(typeof(DateTime?), NullableToString<DateTime>(DateTimeToString));
            knownTypesSerializers.Add(typeof(TimeSpan?), NullableToString<TimeSpan>(TimeSpanToString));
        }

        /// <summary>
        /// The inner XmlWriter must be disposed before the StringWriter is read, because disposing
        /// it flushes buffered output. Reading earlier could return incomplete XML.
        /// </summary>
        public static string Serialize(IEnumerable<PropertyValuePair> properties) {
            using (StringWriter stringWriter = new StringWriter()) {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter)) {
                    xmlWriter.WriteStartDocument();
                    xmlWriter.WriteStartElement(@"Properties");
                    foreach (PropertyValuePair property in properties) {
                        xmlWriter.WriteStartElement(@"Property");
                        xmlWriter.WriteAttributeString(@"Name", property.PropertyName);
                        // Leaving out the attribute, rather than writing an empty one, lets a
                        // reader tell a null value from an empty string.
                        if (property.PropertyValue != null) {
                            string propertyValue = Serialize(property.PropertyValue);
                            xmlWriter.WriteAttributeString(@"Value", propertyValue);
                        }
                        xmlWriter.WriteEndElement();
                    }
                    // Closes the still-open Properties element as well as ending the document.
                    xmlWriter.WriteEndDocument();
                }
                return stringWriter.ToString();
            }
        }

        /// <summary>
        /// Returns null for null so callers can skip the attribute; unknown types are formatted
        /// with the invariant culture.
        /// </summary>
        private static string Serialize(object value) {
            if (value == null) {
                return null;
            }
            Func<object, string> serializer;
            if (knownTypesSerializers.TryGetValue(value.GetType(), out serializer)) {
                return serializer(value);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Adapts a converter for T to T?: the boxed object is cast to T? and its Value is passed
        /// on. For example, a boxed 5 becomes int? 5, then 5, then "5" through IntToString.
        /// </summary>
        private static Func<object, string> NullableToString<T>(Func<object, string> valueToString) where T : struct {
            return (v) => valueToString(((T?)v).Value);
        }

        private static string IntToString(object value) {
            return ((int)value).ToString(CultureInfo.InvariantCulture);
        }

        private static string BoolToString(object value) {
            // Produces "True" or "False".
            return ((bool)value).ToString(CultureInfo.InvariantCulture);
        }

        private static string FloatToString(object value) {
            // "G" gives the shortest general form, e.g. 0.5f becomes "0.5" and 1e20f uses exponent
            // notation.
            return ((float)value).ToString(@"G", CultureInfo.InvariantCulture);
        }

        private static string DoubleToString(object value) {
            return ((double)value).ToString(@"G", CultureInfo.InvariantCulture);
        }

        private static string DecimalToString(object value) {
            // "G0" writes the decimal in general format without adding a fixed number of digits.
            return ((decimal)value).ToString(@"G0", CultureInfo.InvariantCulture);
        }

        private static string DateTimeToString(object value) {
            // "R" is the RFC1123 pattern. It prints whole seconds only, so any fraction of a
            // second is lost.
            return ((DateTime)value).ToString(@"R", CultureInfo.InvariantCulture);
        }

        private static string TimeSpanToString(object value) {
            // "c" is the constant format [-][d.]hh:mm:ss[.fffffff], e.g. one day and two hours
            // becomes "1.02:00:00".
            return ((TimeSpan)value).ToString(@"c", CultureInfo.InvariantCulture);
        }
    }
}

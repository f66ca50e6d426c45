/*
 * Converts Theme values to and from XAML attribute strings by handing both directions to one
 * ThemeConverter held per serializer instance. The two Can methods report true for any input, so
 * conversion is always attempted, and any failure comes from the converter.
 */
namespace TORBELOR.Windows.Controls
{
    using System;
    using System.Windows.Markup;


    /// <summary>Provides a base class that converts instances of
    /// <see cref="Theme"/> to and from string representations that can serve as
    /// an attribute value in XAML.</summary>
    [Obsolete("Will be removed Q3 2012")]
    public class ThemeValueSerializer : ValueSerializer
    {
        /// <summary>
        /// When overridden in a derived class, gets a value that indicates
        /// whether objects of the specified type can be converted to a string
        /// value, using an optional context.
        /// </summary>
        /// <param name="value">Always ignored.</param>
        /// <param name="context">Always ignored.</param>
        /// <returns>true if this instance can convert to a string representation;
        /// otherwise, false.</returns>
        public override bool CanConvertFromString(
            string value, IValueSerializerContext context)
        {
            // True for any string or context, including null, so a bad value fails only when
            // ConvertFromString is actually called.
            return true;
        }

        /// <summary>
        /// Gets a value that indicates whether objects of the specified type can be converted to a
        /// string value, using an optional context.
        /// </summary>
        /// <param name="value">Always ignored.</param>
        /// <param name="context">Always ignored.</param>
        /// <returns>Always true.</returns> 
        public override bool CanConvertToString(object value, IValueSerializerContext context)
        {
            // True for any value, including null or a non-Theme object.
            return true;
        }

        /// <summary>When overridden in a derived class, attempts to convert a
        /// string value to an instance of <see cref="Theme"/>.</summary>
        /// <param name="value">The associated string to convert to an instance
        /// of <see cref="Theme"/>.</param>
        /// <param name="context">The serialization context.</param>
        /// <returns>An instance of <see cref="Theme"/>.</returns>
        public override object ConvertFromString(string value, IValueSerializerContext context)
        {
            // The context is not used; parsing and any exception for an unknown value come from
            // ThemeConverter.
            return this.converter.ConvertFrom(value);
        }

        /// <summary>When overridden in a derived class, attempts to serialize
        /// <see cref="Theme"/> to a string value.</summary>
        /// <param name="value">The value to convert to a string.</param>
        /// <param name="context">The serialization context.</param>
        /// <returns>A string representation of value.</returns>
        public override string ConvertToString(object value, IValueSerializerContext context)
        {
            // The converter's result is cast, so a null result passes through, while any other
            // non-string result throws InvalidCastException.
            return (string)this.converter.ConvertTo(value, typeof(string));
        }

        /// <summary>
        /// A field initializer, so each serializer gets its own converter before its constructor
        /// body runs.
        /// </summary>
        private ThemeConverter converter = new ThemeConverter();
    }
}

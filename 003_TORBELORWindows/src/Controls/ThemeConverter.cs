/*
 * Converts between theme objects and their names for XAML. ConvertFrom trims a string and searches
 * the assembly that declares Theme for a non-abstract Theme type. The type's name must equal the
 * text, or the text plus "Theme", ignoring case. It creates an instance of that type, and an
 * unknown name throws ArgumentException. ConvertTo gives the type name without a trailing "Theme",
 * and an empty string for null. Other input goes to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Converts a theme to its name and back: "Office_Black" and "Office_BlackTheme" both name
    /// <see cref="Office_BlackTheme"/>.
    /// </summary>
    public class ThemeConverter : TypeConverter
    {
        private const string Suffix = "Theme";

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string name = value as string;
            if (name == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            name = name.Trim();
            // The first match in GetTypes order wins. For example, "office_black" finds
            // Office_BlackTheme through the suffix test.
            Type themeType = typeof(Theme).Assembly.GetTypes()
                .Where(t => typeof(Theme).IsAssignableFrom(t) && !t.IsAbstract)
                .FirstOrDefault(t => string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(t.Name, name + Suffix, StringComparison.OrdinalIgnoreCase));
            if (themeType == null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "'{0}' is not the name of a theme.", name), "value");
            }

            // Passing true allows a non-public parameterless constructor to be used. Each call
            // returns a new instance.
            return Activator.CreateInstance(themeType, true);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && (value == null || value is Theme))
            {
                if (value == null)
                {
                    return string.Empty;
                }

                string name = value.GetType().Name;
                // The length check keeps a type named exactly "Theme" as "Theme" rather than an
                // empty string. Office_BlackTheme gives "Office_Black".
                return name.EndsWith(Suffix, StringComparison.Ordinal) && name.Length > Suffix.Length
                    ? name.Substring(0, name.Length - Suffix.Length)
                    : name;
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

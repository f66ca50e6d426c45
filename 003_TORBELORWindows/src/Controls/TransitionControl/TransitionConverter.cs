/*
 * Turns a standard transition name such as "Fade" or "Wave" into TransitionProviderManager's
 * shared provider of that name, so XAML can set a provider by name.
 */
namespace TORBELOR.Windows.Controls.TransitionControl
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    public class TransitionConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string name = value as string;
            if (name != null && TransitionProviderManager.IsStandardName(name))
            {
                return TransitionProviderManager.FromName(name);
            }

            return base.ConvertFrom(context, culture, value);
        }
    }
}

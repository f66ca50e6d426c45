using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base of the named themes that <see cref="StyleManager"/> applies to controls; in XAML a
    /// theme is written by its name, such as "Office_Black".
    /// </summary>
    [TypeConverter(typeof(ThemeConverter))]
    public class Theme
    {
    }
}

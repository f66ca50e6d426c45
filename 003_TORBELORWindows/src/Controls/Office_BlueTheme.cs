/*
 * Built-in theme type with only an empty constructor and nothing added to Theme.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls
{
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class Office_BlueTheme : Theme
    {
        public Office_BlueTheme()
        {

        }
    }
}

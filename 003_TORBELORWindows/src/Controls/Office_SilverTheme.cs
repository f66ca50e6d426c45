/*
 * Built-in theme type that adds nothing to its Theme base.
 */
namespace TORBELOR.Windows.Controls
{
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class Office_SilverTheme : Theme
    {
        public Office_SilverTheme()
        {

        }
    }
}

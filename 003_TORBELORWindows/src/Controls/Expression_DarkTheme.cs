/*
 * Built-in theme type that adds nothing to its Theme base.
 */
namespace TORBELOR.Windows.Controls
{
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class Expression_DarkTheme : Theme
    {
        public Expression_DarkTheme()
        {

        }
    }
}

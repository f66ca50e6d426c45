/*
 * Built-in theme type, hidden from editor IntelliSense, adding nothing to its Theme base.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [ThemeLocation(ThemeLocation.BuiltIn), EditorBrowsable(EditorBrowsableState.Never)]
    public class ModernTheme : Theme
    {
        public ModernTheme()
        {
        }
    }
}

/*
 * Built-in theme, hidden from the editor. One constructor leaves the palette alone; the other
 * first loads the chosen Office2013Palette color variation preset.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [ThemeLocation(ThemeLocation.BuiltIn), EditorBrowsable(EditorBrowsableState.Never)]
    class Office2013Theme : Theme
    {
        public Office2013Theme()
        {
        }

        public Office2013Theme(Office2013Palette.ColorVariation colorVariation)
        {
            Office2013Palette.LoadPreset(colorVariation);
        }
    }
}

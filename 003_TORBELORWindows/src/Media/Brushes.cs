using System.Reflection;
using System.Windows.Media;

namespace TORBELOR.Windows.Media
{
    /// <summary>
    /// Provides helper properties for returning Brush instances based on colors.
    /// </summary>
    internal static class Brushes
    {
        static Color defaultColor = Colors.Black;
        static SolidColorBrush transparentBrush;

        /// <summary>
        /// Gets a brush that paints the area with the color 100% Transparent.
        /// </summary>
        public static SolidColorBrush Transparent
        {
            get 
            {
                if (transparentBrush == null)
                { transparentBrush = new SolidColorBrush(Colors.Transparent); }
                return transparentBrush;
            }
        }

        /// <summary>
        /// Returns a brush that paints the area with one of the predefined colors in the Colors enumeration.
        /// </summary>
        /// <param name="colorName">The name of a color property in the Colors enumeration.</param>
        public static SolidColorBrush FromKnownColor(string colorName)
        {
            PropertyInfo prop = typeof(Colors).GetProperty(colorName);
            if (prop == null)
            { return new SolidColorBrush(defaultColor); }
            return new SolidColorBrush((Color)prop.GetValue(prop, null));
        }
    }
}

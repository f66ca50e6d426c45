using System;
using System.Reflection;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A resource key made of a theme type and the type of the element the resource is for.
    /// </summary>
    public class ThemeResourceKey : ResourceKey
    {
        private static readonly Theme defaultSuiteTheme = new Office_BlackTheme();

        public ThemeResourceKey(Type themeType, Type elementType)
        {
            this.ThemeType = themeType;
            this.ElementType = elementType;
        }

        /// <summary>
        /// Gets the theme that controls use when none is set on them.
        /// </summary>
        public static Theme DefaultSuiteTheme
        {
            get { return defaultSuiteTheme; }
        }

        public Type ThemeType { get; private set; }

        public Type ElementType { get; private set; }

        public override Assembly Assembly
        {
            get { return this.ElementType != null ? this.ElementType.Assembly : null; }
        }

        /// <summary>
        /// Gets the key of the default style of <paramref name="elementType"/> under the theme. The
        /// themes supply no dictionaries of their own, so every theme uses the element's default
        /// style, keyed by its type in the assembly's Themes/Generic.xaml.
        /// </summary>
        public static object GetDefaultStyleKey(Theme theme, Type elementType)
        {
            return elementType;
        }

        public override bool Equals(object obj)
        {
            ThemeResourceKey other = obj as ThemeResourceKey;
            return other != null && other.ThemeType == this.ThemeType && other.ElementType == this.ElementType;
        }

        public override int GetHashCode()
        {
            return (this.ThemeType != null ? this.ThemeType.GetHashCode() : 0) ^ (this.ElementType != null ? this.ElementType.GetHashCode() : 0);
        }
    }
}

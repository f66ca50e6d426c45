using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A resource dictionary containing initialized Windows 8 Touch resources for use with XAML.
    /// </summary>
    public class Windows8TouchResourceDictionary : ResourceDictionary
    {
        #region [Constructors]

        public Windows8TouchResourceDictionary()
        {
            MergedDictionaries.Add(Windows8TouchPalette.ResourceDictionary);
        }

        #endregion
    }

    /// <summary>
    /// A XAML extension for creating Windows 8 Touch resources from keys.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Always)]
    public sealed class Windows8TouchResourceExtension : ThemeResourceExtension<Windows8TouchResourceKey>
    {
        #region [Constructors]

        public Windows8TouchResourceExtension()
        {
        }

        #endregion
    }
}

/*
 * Markup extension typed to ModernResourceKey; all of its behavior comes from
 * ThemeResourceExtension.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ModernResourceExtension : ThemeResourceExtension<ModernResourceKey>
    {
        public ModernResourceExtension()
        { }
    }
}

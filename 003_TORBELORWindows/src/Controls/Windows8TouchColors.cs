/*
 * Kept only for older callers: its single member returns Windows8TouchPalette.Palette, so old and
 * new code reach the same palette instance.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    [Obsolete("Use Windows8TouchPalette and the Windows8TouchPalette.Palette instance. For XAML resources merge the Windows8TouchResources resource dictionary in your styles and set Windows8TouchResourceExtension for color value.")]
    public sealed class Windows8TouchColors
    {
        public Windows8TouchPalette Palette
        {
            get
            {
                return Windows8TouchPalette.Palette;
            }
        }
    }
}

/*
 * Names the brushes, font sizes and font families of the Windows 8 theme that Windows8Palette
 * keeps in its resource dictionary.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum Windows8ResourceKey
    {
        AccentBrush,
        BasicBrush,
        StrongBrush,
        MainBrush,
        MarkerBrush,
        ValidationBrush,
        QualityPoorBrush,
        QualitySatisfactoryBrush,
        QualityGoodBrush,
        TransparentMainBrush,
        FontSizeXS,
        FontSizeS,
        FontSize,
        FontSizeL,
        FontSizeXL,
        FontSizeXXL,
        FontSizeXXXL,
        FontFamilyLight,
        FontFamily,
        FontFamilyStrong
    }
}

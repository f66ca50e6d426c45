/*
 * Names the brushes, font sizes and font families of the Windows 8 Touch theme that
 * Windows8TouchPalette keeps in its resource dictionary.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum Windows8TouchResourceKey
    {
        AccentBrush,
        MainBrush,
        EffectLowBrush,
        EffectHighBrush,
        ValidationBrush,
        MainForegroundBrush,
        InvertedForegroundBrush,
        InvertedBrush,
        LowBrush,
        MediumBrush,
        HighBrush,
        QualityPoorBrush,
        QualitySatisfactoryBrush,
        QualityGoodBrush,
        TransparentMainBrush,
        MainGradientBrush,
        InvertedGradientBrush,
        FontSizeS,
        FontSize,
        FontSizeL,
        FontSizeXL,
        FontSizeXXL,
        FontFamilyLight,
        FontFamily,
        FontFamilyStrong
    }
}

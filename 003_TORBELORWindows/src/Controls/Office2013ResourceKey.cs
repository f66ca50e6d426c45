/*
 * Names the brushes of the Office 2013 theme, hidden from editor completion.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum Office2013ResourceKey
    {
        /// <summary>
        /// Members take implicit values from 0 in declaration order, so inserting a key shifts
        /// every later value.
        /// </summary>
        AccentBrush,
        AccentMainBrush,
        BasicBrush,
        StrongBrush,
        MainBrush,
        InvertedBrush,
        ValidationBrush,
        LowLightMainBrush,
        LowLightBrush,
        LowDarkBrush,
        MediumLightBrush,
        MediumDarkBrush,
        HighLightBrush,
        HighDarkBrush,
        EffectLowBrush,
        EffectHighBrush,
        EffectAccentLowBrush,
        EffectAccentHighBrush
    }
}

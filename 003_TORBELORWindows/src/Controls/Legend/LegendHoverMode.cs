/*
 * Three named modes; None, value 0, is the enum default.
 */
namespace TORBELOR.Windows.Controls.Legend
{
    public enum LegendHoverMode
    {
        None,
        HighlightItem,
        FadeOtherItems
    }
}

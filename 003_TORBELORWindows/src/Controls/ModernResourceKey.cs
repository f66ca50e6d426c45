/*
 * Names the modern theme brushes and is hidden from editor completion; reordering members changes
 * their implicit integer values.
 */
using System.ComponentModel;

namespace TORBELOR.Windows.Controls
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum ModernResourceKey
    {
        AccentBrush,
        BasicBrush,
        StrongBrush,
        MainBrush,
        MarkerBrush,
        AlternativeBrush,
        SelectionForegroundBrush,
        ValidationBrush
    }  
}

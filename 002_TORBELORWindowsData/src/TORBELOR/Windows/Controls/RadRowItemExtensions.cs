/*
 * Clears a row's local IsCurrent or IsSelected value and does nothing for a null row. When
 * clearIfBound is false, a binding is kept: ReadLocalValue then returns a BindingExpressionBase,
 * and ClearValue would remove it.
 */
using System.Windows;
using System.Windows.Data;
namespace TORBELOR.Windows.Controls
{
    internal static class RadRowItemExtensions
    {
        internal static void ClearIsCurrentProperty(this RadRowItem row, bool clearIfBound)
        {
            if (row == null)
            {
                return;
            }
            object isCurrent = row.ReadLocalValue(RadRowItem.IsCurrentProperty);
            if (clearIfBound || (!(isCurrent is BindingExpressionBase)))
            {
                row.ClearValue(RadRowItem.IsCurrentProperty);
            }
        }

        internal static void ClearIsSelectedProperty(this RadRowItem row, bool clearIfBound)
        {
            if (row == null)
            {
                return;
            }
            object isSelected = row.ReadLocalValue(RadRowItem.IsSelectedProperty);
            if (clearIfBound || (!(isSelected is BindingExpressionBase)))
            {
                row.ClearValue(RadRowItem.IsSelectedProperty);
            }
        }
    }
}

/*
 * Translates between a tile's state and the state of the animated content control showing it, in
 * both directions for two-way bindings. The three states map one to one by size: Minimized to
 * Small, Restored to Normal, Maximized to Large. Any value that is not of the expected enum type,
 * including null, falls back to the restored state instead of failing the binding.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TORBELOR.Windows;
using System.Globalization;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls.TileView
{
    /// <summary>
    /// Converter class that converts the TileState to fluid FluidContentControlState
    /// </summary>
    public class TileToFluideStateConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the source for conversion.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test rejects null and boxed values of other types before the cast.
            if (value is TileViewItemState)
            {
                switch ((TileViewItemState)value)
                {
                    case TileViewItemState.Restored:
                        return FluidContentControlState.Normal;
                    case TileViewItemState.Maximized:
                        return FluidContentControlState.Large;
                    case (TileViewItemState.Minimized):
                        return FluidContentControlState.Small;
                }
            }
            // Reached for null, for other types and for any TileViewItemState outside the three
            // handled names.
            return FluidContentControlState.Normal;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Mirrors Convert, mapping the content control's state back onto the tile state.
            if (value is FluidContentControlState)
            {
                switch ((FluidContentControlState)value)
                {
                    case FluidContentControlState.Small:
                        return TileViewItemState.Minimized;

                    case FluidContentControlState.Normal:
                        return TileViewItemState.Restored;
                    case FluidContentControlState.Large:
                        return TileViewItemState.Maximized;
                }
            }
            // Uses the same fallback as Convert: unknown or null input becomes Restored.
            return TileViewItemState.Restored;
        }
    }
}

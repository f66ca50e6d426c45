/*
 * Adds a double extension method that reports whether a value is a finite number.
 */
#region Usings
#endregion

namespace TORBELOR.Windows.Controls
{
    internal static class DoubleExtensions
    {
        public static bool HasValue(this double value)
        {
            // Only NaN and both infinities fail, so 0.0 and negative values count as having a
            // value.
            return !(double.IsNaN(value) || double.IsInfinity(value));
        }
    }
}

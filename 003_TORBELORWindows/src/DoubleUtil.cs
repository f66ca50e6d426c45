/*
 * The class tests doubles for equality within a tolerance that grows with their size. It builds
 * its greater-than, less-than, Size and Vector comparisons on that one test, and adds fixed checks
 * for zero and for real numbers.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows
{
    /// <summary>
    /// Compares doubles that come out of layout arithmetic, allowing for rounding errors.
    /// </summary>
    public static class DoubleUtil
    {
        /// <summary>
        /// This is the gap between 1.0 and the next larger double, 2^-52.
        /// </summary>
        private const double Epsilon = 2.2204460492503131e-016;

        public static bool AreClose(double value1, double value2)
        {
            // The direct test lets equal infinities count as close, since their difference would
            // be NaN. NaN is never close to anything, itself included.
            if (value1 == value2)
            {
                return true;
            }

            // Example: for 100 and 100.00000000000001 the tolerance is (100 + 100 + 10) × Epsilon,
            // about 4.7e-14. The difference of about 1.4e-14 is smaller, so the values count as
            // close. The added 10 keeps the tolerance above zero near 0.
            double tolerance = (Math.Abs(value1) + Math.Abs(value2) + 10.0) * Epsilon;
            double delta = value1 - value2;
            return -tolerance < delta && tolerance > delta;
        }

        public static bool AreClose(Size size1, Size size2)
        {
            return AreClose(size1.Width, size2.Width) && AreClose(size1.Height, size2.Height);
        }

        public static bool AreClose(Vector vector1, Vector vector2)
        {
            return AreClose(vector1.X, vector2.X) && AreClose(vector1.Y, vector2.Y);
        }

        public static bool GreaterThan(double value1, double value2)
        {
            // A value that is larger but within the tolerance is not greater, so for close values
            // both GreaterThan and LessThan return false.
            return value1 > value2 && !AreClose(value1, value2);
        }

        public static bool LessThan(double value1, double value2)
        {
            return value1 < value2 && !AreClose(value1, value2);
        }

        public static bool IsZero(double value)
        {
            // The bound here is a fixed 10 × Epsilon, about 2.2e-15. For tiny values this roughly
            // matches what AreClose(value, 0) would accept.
            return Math.Abs(value) < 10.0 * Epsilon;
        }

        /// <summary>
        /// Returns whether the value is neither NaN nor infinite.
        /// </summary>
        public static bool IsRealNumber(double value)
        {
            return !double.IsNaN(value) && !double.IsInfinity(value);
        }
    }
}

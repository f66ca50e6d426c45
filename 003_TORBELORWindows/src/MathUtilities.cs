using System;

namespace TORBELOR.Windows
{
    public static class MathUtilities
    {
        /// <summary>
        /// Returns the value, moved into the range from <paramref name="min"/> to <paramref name="max"/>.
        /// </summary>
        public static T Clamp<T>(T value, T min, T max) where T : IComparable<T>
        {
            if (value.CompareTo(min) < 0)
            {
                return min;
            }

            return value.CompareTo(max) > 0 ? max : value;
        }
    }
}

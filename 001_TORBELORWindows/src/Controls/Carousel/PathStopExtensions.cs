namespace TORBELOR.Windows.Controls.Carousel
{
    internal static class PathStopExtensions
    {
        /// <summary>
        /// Gives the value at a path fraction between two stops, linearly between their values.
        /// </summary>
        public static double Interpolate(this double pathFraction, PathStop previous, PathStop next)
        {
            double distance = next.PathFraction - previous.PathFraction;
            if (DoubleUtil.IsZero(distance))
            {
                return previous.Value;
            }

            return previous.Value + (next.Value - previous.Value) * (pathFraction - previous.PathFraction) / distance;
        }
    }
}

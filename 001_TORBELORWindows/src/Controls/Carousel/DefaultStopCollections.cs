/*
 * Supplies default stop collections; each call builds a new instance, so callers can change one
 * without affecting the others.
 */
namespace TORBELOR.Windows.Controls.Carousel
{
    internal static class DefaultStopCollections
    {
        public static PathStopCollection GetScaleStops()
        {
            // The first arguments run 0, 0.5, 1, and the second value peaks at 1 in the middle,
            // dropping to 0.3 at both ends.
            return new PathStopCollection()
                       {
                           new PathStop(0, 0.3d),
                           new PathStop(0.5, 1),
                           new PathStop(1, 0.3d)
                       };
        }

        public static PathStopCollection GetOpacityStops()
        {
            return new PathStopCollection()
                       {
                           new PathStop(0, 0),
                           new PathStop(0.5, 1),
                           new PathStop(1, 0)
                       };
        }

        public static PathStopCollection GetSkewAngleXStops()
        {
            // The skew defaults are empty collections.
            return new PathStopCollection();
        }

        public static PathStopCollection GetSkewAngleYStops()
        {
            return new PathStopCollection();
        }
    }
}

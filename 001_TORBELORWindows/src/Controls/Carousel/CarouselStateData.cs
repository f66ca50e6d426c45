/*
 * Snapshot of a carousel's item count, viewport, offset and extent; only Offset can be changed
 * after construction. The == operator, and Equals, compare all four values.
 */
namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Represents the state of a carousel instance at a particular point.
    /// </summary>
    internal struct CarouselStateData
    {
        /// <summary>
        /// Marker for an offset that has not been assigned yet.
        /// </summary>
        public const int UninitializedOffsetValue = -1;

        public CarouselStateData(int itemCount, int viewPort, int offset, int extent)
            : this()
        {
            this.ItemCount = itemCount;
            this.ViewPort = viewPort;
            this.Offset = offset;
            this.Extent = extent;
        }

        public int ItemCount { get; private set; }

        /// <summary>
        /// Because this is a struct, setting Offset changes only that copy; state stored elsewhere
        /// keeps its old value until it is reassigned.
        /// </summary>
        public int Offset { get; set; }

        public int ViewPort { get; private set; }

        public int Extent { get; private set; }

        public static bool operator ==(CarouselStateData left, CarouselStateData right)
        {
            return left.Extent == right.Extent
                && left.ItemCount == right.ItemCount
                && left.Offset == right.Offset
                && left.ViewPort == right.ViewPort;
        }

        public static bool operator !=(CarouselStateData left, CarouselStateData right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            // Values of any other type, including null, are unequal.
            return obj is CarouselStateData && this == (CarouselStateData)obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}

/*
 * Lays out a fixed number of path slots as three ordered groups: front buffers, real items and end
 * buffers. FreeSlots is worked out on every read from the counts of all three, and the add methods
 * do not check it. GetAllSlots returns a new list in the order front, items, end.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class PathStateData
    {
        private readonly List<CarouselItemPlaceholder> frontBuffers = new List<CarouselItemPlaceholder>();

        private readonly List<CarouselItemPlaceholder> items = new List<CarouselItemPlaceholder>();

        private readonly List<CarouselItemPlaceholder> endBuffers = new List<CarouselItemPlaceholder>();

        public PathStateData(int totalAvailableSlots)
        {
            this.TotalAvailableSlots = totalAvailableSlots;
        }

        public int TotalAvailableSlots { get; private set; }    

        public int FreeSlots
        {
            // For example, 7 total slots with 1 front, 4 items and 1 end buffer leaves 1 free
            // slot.
            get { return this.TotalAvailableSlots - (this.frontBuffers.Count + this.items.Count + this.endBuffers.Count); }
        }

        /// <summary>
        /// Creates viewPort placeholders with index -1, which mark empty slots; zero or a negative
        /// count gives an empty list. Since equality uses the index, all of these compare equal to
        /// one another.
        /// </summary>
        public static IEnumerable<CarouselItemPlaceholder> GenerateEmpyPathData(int viewPort)
        {
            var result = new List<CarouselItemPlaceholder>();

            for (int i = 0; i < viewPort; i++)
            {
                result.Add(new CarouselItemPlaceholder() { ItemIndex = -1 });
            }

            return result;
        }

        public void AddFrontBufferItem(CarouselItemPlaceholder buffer)
        {
            this.frontBuffers.Add(buffer);
        }

        public void AddFrontBufferItems(IEnumerable<CarouselItemPlaceholder> buffers)
        {
            this.frontBuffers.AddRange(buffers);
        }

        public void AddRealItems(IEnumerable<CarouselItemPlaceholder> itemsToAdd)
        {
            this.items.AddRange(itemsToAdd);
        }

        public void AddEndBufferItems(IEnumerable<CarouselItemPlaceholder> buffers)
        {
            this.endBuffers.AddRange(buffers);
        }

        public IEnumerable<CarouselItemPlaceholder> GetAllSlots()
        {
            var result = new List<CarouselItemPlaceholder>();

            result.AddRange(this.frontBuffers);
            result.AddRange(this.items);
            result.AddRange(this.endBuffers);

            return result;
        }
    }
}

/*
 * Pairs a raw collection change with the item's old and new positions in the grouped, filtered or
 * sorted view. A negative index means the item is not visible at that point, so the flags show
 * whether the item entered the view, left it, stayed or moved.
 */
using System;
using System.Linq;
using System.Collections.Specialized;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Contains information about collection changed event args adjusted according to grouping, filtering,
    /// sorting
    /// </summary>
    internal class AdjustedCollectionChangedInfo
    {
        /// <summary>
        /// The original arguments coming from a collection changed event on the data
        /// </summary>
        public NotifyCollectionChangedEventArgs OriginalArguments { get; private set; }


        public AdjustedCollectionChangedInfo(int adjustedOldIndex, int adjustedNewIndex, NotifyCollectionChangedEventArgs originalArguments)
        {
           // Required because OriginalArguments is the only source of the action and the items.
           // The indexes may be any value, with negatives meaning "not in view".
           if (originalArguments == null)
           {
               throw new ArgumentNullException("originalArguments");
           }


           AdjustedOldIndex = adjustedOldIndex;
           AdjustedNewIndex = adjustedNewIndex;
            OriginalArguments = originalArguments;
        }

        /// <summary>
        /// Gets or sets the adjusted old index according to grouping and/or sorting. 
        /// </summary>
        public int AdjustedOldIndex { get; private set; }

        /// <summary>
        /// Gets or sets the adjusted new index according to grouping and/or sorting. 
        /// </summary>
        public int AdjustedNewIndex { get; private set; }

        public bool ItemWasInView
        {
            get { return AdjustedOldIndex >= 0; }
        }

        public bool ItemIsInView
        {
            get { return AdjustedNewIndex >= 0; }
        }

        /// <summary>
        /// Gets a value indicating whether the item's position has changed after grouping/sorting.
        /// </summary>
        public bool ItemPositionChanged
        {
            // Example: old 3 and new 3 give false; old -1 and new 2 give true, so an item entering
            // the view also counts as a position change.
            get { return AdjustedOldIndex != AdjustedNewIndex; }
        }
    }
}

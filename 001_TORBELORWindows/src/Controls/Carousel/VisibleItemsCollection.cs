/*
 * Tracks the placeholders currently shown on the path, plus a subset marked for pruning. Adding
 * skips duplicates, judged by item index through placeholder equality, and skips negative
 * (empty-slot) indexes. MarkItemsForPruning marks items whose elements sit at either end of the
 * path; callers read them with GetItemsForPruning and then remove or clear them. The query methods
 * return copies, so callers can change the collection while iterating the results.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class VisibleItemsCollection
    {
        private readonly List<CarouselItemPlaceholder> visibleItems;

        private readonly List<CarouselItemPlaceholder> markedItems;

        internal VisibleItemsCollection()
        {
            this.visibleItems = new List<CarouselItemPlaceholder>();
            this.markedItems = new List<CarouselItemPlaceholder>();
        }

        public bool HasVisibleItems
        {
            get
            {
                return this.visibleItems.Count > 0;
            }
        }       

        public IEnumerable<CarouselItemPlaceholder> GetAllUnInitializedItems()
        {
            // These have a real item index but no container yet, so they still need an element
            // created.
            return this.visibleItems.Where(i => i.VisualElement == null && i.ItemIndex >= 0).ToList();
        }

        public IEnumerable<CarouselItemPlaceholder> GetAllVisibleItems()
        {            
            return this.visibleItems.ToList();
        }

        public void AddVisibleItem(CarouselItemPlaceholder item)
        {
            // Contains uses index equality, so a second placeholder for the same index is ignored
            // even if it carries a different element.
            if (this.visibleItems.Contains(item) || item.ItemIndex < 0)
            {
                return;
            }

            this.visibleItems.Add(item);
        }

        public void AddVisibleItems(IEnumerable<CarouselItemPlaceholder> items)
        {
            foreach (var item in items)
            {
                this.AddVisibleItem(item);
            }
        }

        public bool ContainsVisibleItem(UIElement item)
        {
            return this.visibleItems.Any(cip => cip.VisualElement == item);
        }

        public void RemoveVisibleItem(CarouselItemPlaceholder item)
        {
            // Removal also matches by index, and the item is dropped from the pruning marks as
            // well.
            this.visibleItems.Remove(item);
            this.markedItems.Remove(item);
        }

        public void Clear()
        {
            this.visibleItems.Clear();
            this.markedItems.Clear();
        }

        public void MarkItemsForPruning()
        {
            foreach (var item in this.visibleItems)
            {
                var fraction = RadCarouselPanel.GetPathFraction(item.VisualElement);

                // -1 means the element has no position; AreClose allows small rounding around the
                // end fractions 0 and 1, which exact checks would miss.
                if (fraction != -1 && (DoubleUtil.AreClose(fraction, 0) || DoubleUtil.AreClose(fraction, 1)))
                {
                    // Marks build up across calls until ClearItemsForPruning or Clear.
                    this.markedItems.Add(item);
                }
            }
        }

        public IEnumerable<CarouselItemPlaceholder> GetItemsForPruning()
        {
            return this.markedItems.ToList();
        }

        public void ClearItemsForPruning()
        {
            this.markedItems.Clear();
        }
    }  
}

/*
 * Pairs an item index with an optional visual element; equality and hashing use only the index, so
 * two placeholders with the same index count as the same entry.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class CarouselItemPlaceholder
    {
        public int ItemIndex { get; set; }

        public UIElement VisualElement { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as CarouselItemPlaceholder;

            return other != null && this.ItemIndex == other.ItemIndex;
        }

        public override int GetHashCode()
        {
            return this.ItemIndex.GetHashCode();
        }
    }
}

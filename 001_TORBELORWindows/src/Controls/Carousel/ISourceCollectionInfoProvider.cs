/*
 * Exposes an item count and an item's index within a source collection.
 */
namespace TORBELOR.Windows.Controls.Carousel
{
    internal interface ISourceCollectionInfoProvider
    {
        int ItemCount { get; }

        int GetItemIndex(object item);
    }
}

/*
 * Answers a carousel panel's count and index queries from one of two sources. When the panel is an
 * items host with an owning ItemsControl, the answers come from that control's Items; otherwise
 * they come from the panel's Children. ItemsOwner picks the source again on each call, so both
 * members follow the panel if it becomes or stops being an items host.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Counts and finds a carousel panel's items: those of the ItemsControl it hosts the items of,
    /// or else its own children.
    /// </summary>
    internal class DefaultSourceCollectionInfo : ISourceCollectionInfoProvider
    {
        private readonly RadCarouselPanel panel;

        public DefaultSourceCollectionInfo(RadCarouselPanel panel)
        {
            this.panel = panel;
        }

        public int ItemCount
        {
            get
            {
                ItemsControl owner = this.ItemsOwner;
                return owner != null ? owner.Items.Count : this.panel.Children.Count;
            }
        }

        private ItemsControl ItemsOwner
        {
            get { return this.panel.IsItemsHost ? ItemsControl.GetItemsOwner(this.panel) : null; }
        }

        public int GetItemIndex(object item)
        {
            ItemsControl owner = this.ItemsOwner;
            if (owner != null)
            {
                return owner.Items.IndexOf(item);
            }

            UIElement element = item as UIElement;
            // Without an owning ItemsControl, only UIElement items can be found among the
            // children; any other object gives -1.
            return element != null ? this.panel.Children.IndexOf(element) : -1;
        }
    }
}

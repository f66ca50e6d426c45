/*
 * Forwards property changes of every legend item in an observable collection as one internal
 * ItemChanged event carrying the item and the property name. The CollectionChanged handler
 * attaches and detaches each item's PropertyChanged as items are added, removed or replaced, and
 * then stores a snapshot of the contents. Reset arguments list no old items, so the snapshot taken
 * after the previous change is what lets a Reset detach items that have left.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TORBELOR.Windows.Controls.Legend
{
    /// <summary>
    /// Identifies which legend item changed and the name of the changed property.
    /// </summary>
    internal class LegendItemChangedEventArgs : EventArgs
    {
        internal LegendItemChangedEventArgs(LegendItem item, string propertyName)
        {
            this.Item = item;
            this.PropertyName = propertyName;
        }

        internal LegendItem Item { get; private set; }
        internal string PropertyName { get; private set; }
    }

    /// <summary>
    /// Represents a collection of items that are defined for a legend.
    /// </summary>
    public class LegendItemCollection : ObservableCollection<LegendItem>
    {
        private List<LegendItem> collectionCopy = new List<LegendItem>();

        /// <summary>
        /// Initializes a new instance of the LegendItemCollection class.
        /// </summary>
        public LegendItemCollection()
        {
            collectionCopy = new List<LegendItem>();
            this.CollectionChanged += this.LegendItemCollection_CollectionChanged;
        }

        /// <summary>
        /// Raised with the collection, not the item, as sender.
        /// </summary>
        internal event EventHandler<LegendItemChangedEventArgs> ItemChanged;

        private void LegendItemCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch ((NotifyCollectionChangedAction)e.Action)
            {
                // An item added twice is subscribed twice, so its changes are reported twice until
                // both copies are removed.
                case NotifyCollectionChangedAction.Add:
                    for (int i = 0; i < e.NewItems.Count; i++)
                    {
                        ((LegendItem)e.NewItems[i]).PropertyChanged += this.Item_PropertyChanged;
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    for (int i = 0; i < e.OldItems.Count; i++)
                    {
                        ((LegendItem)e.OldItems[i]).PropertyChanged -= this.Item_PropertyChanged;
                    }
                    break;
                // Replace is handled for the first old and new item only.
                case NotifyCollectionChangedAction.Replace:
                    ((LegendItem)e.OldItems[0]).PropertyChanged -= this.Item_PropertyChanged;
                    ((LegendItem)e.NewItems[0]).PropertyChanged += this.Item_PropertyChanged;
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // After Clear the collection is empty, so only this detach loop does anything.
                    foreach (LegendItem item in this.collectionCopy)
                    {
                        item.PropertyChanged -= this.Item_PropertyChanged;
                    }

                    foreach (LegendItem item in this)
                    {
                        item.PropertyChanged += this.Item_PropertyChanged;
                    }
                    break;
            }

            // Taken for every action, including Move, which needs no resubscription because the
            // same items remain.
            this.collectionCopy = new List<LegendItem>(this);
        }

        private void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LegendItem item = (LegendItem)sender;
            this.RaiseItemChanged(ItemChanged, item, e.PropertyName);
        }

        private void RaiseItemChanged(EventHandler<LegendItemChangedEventArgs> handler, LegendItem item, string propertyName)
        {
            if (handler != null)
            {
                handler.Invoke(this, new LegendItemChangedEventArgs(item, propertyName));
            }
        }
    }
}

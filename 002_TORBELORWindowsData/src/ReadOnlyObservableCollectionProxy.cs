/*
 * Gives consumers one read-only collection that stays the same object while the list it mirrors is
 * swapped. A private target list is filled from whichever source is assigned, and later source
 * changes are replayed onto it. Assigning a new source detaches from the old one, empties the
 * target, copies the new items in and then subscribes. Assigning null, or calling Clear, leaves
 * the target empty and detached.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace TORBELOR.Windows.Data
{
    internal class ReadOnlyObservableCollectionProxy
    {
        /// <summary>
        /// Handed out to consumers and created once over the target, so bindings to it survive
        /// source swaps.
        /// </summary>
        private readonly ReadOnlyObservableCollection<object> readOnlyCollection;
        private readonly RadObservableCollection<object> targetCollection;
        private ReadOnlyObservableCollection<object> sourceCollection;

        public ReadOnlyObservableCollectionProxy()
        {
            this.targetCollection = new RadObservableCollection<object>();
            this.readOnlyCollection = new ReadOnlyObservableCollection<object>(this.targetCollection);
        }

        public ReadOnlyObservableCollection<object> ReadOnlyCollection
        {
            get
            {
                return this.readOnlyCollection;
            }
        }

        public ReadOnlyObservableCollection<object> SourceCollection
        {
            set
            {
                // Assigning the current source again does nothing, so no clear-and-refill takes
                // place.
                if (!ReferenceEquals(this.sourceCollection, value))
                {
                    if (this.sourceCollection != null)
                    {
                        ((INotifyCollectionChanged)this.sourceCollection).CollectionChanged -= this.OnSourceCollectionChanged;
                        this.targetCollection.SuspendNotifications();
                        this.targetCollection.Clear();
                        this.targetCollection.ResumeNotifications();
                    }

                    this.sourceCollection = value;

                    if (this.sourceCollection != null)
                    {
                        // Items are copied before subscribing, so no source change is replayed
                        // onto a half-filled target. The copy runs between SuspendNotifications
                        // and ResumeNotifications.
                        this.targetCollection.SuspendNotifications();
                        this.targetCollection.AddRange(this.sourceCollection);
                        this.targetCollection.ResumeNotifications();
                        ((INotifyCollectionChanged)this.sourceCollection).CollectionChanged += this.OnSourceCollectionChanged;
                    }
                }
            }
        }

        public void Clear()
        {
            this.SourceCollection = null;
        }

        private void OnSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CollectionHelper.Synchronize(e, this.sourceCollection, this.targetCollection);
        }
    }
}

/*
 * Wraps an observable collection so that each contained item's PropertyChanged is observed through
 * weak subscriptions and forwarded as an ItemChanged event. Collection changes unsubscribe the old
 * items and subscribe the new ones. Clearing unsubscribes every current item before the base
 * clear. A dictionary keyed by item identity holds one subscription token per item. It is created
 * lazily and used to unsubscribe later. Each property change is raised through both a generic and
 * a non-generic ItemChanged event, and nothing is raised while notifications are suspended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Data
{
    
    public class ObservableItemCollection<T> : RadObservableCollection<
        T>, IWeakEventListener<PropertyChangedEventArgs>, INotifyItemChanged where T:class, INotifyPropertyChanged
    {
	    
        /// <summary>
        /// Explicit accessors store handlers in the private non-generic event, locking on the
        /// instance while adding or removing.
        /// </summary>
        event EventHandler<ItemChangedEventArgs> INotifyItemChanged.ItemChanged
        {
            add
            {
                lock (this)
                {
                    NonGenericItemChanged += value;
                }
            }
            remove
            {
                lock (this)
                {
                    NonGenericItemChanged -= value;
                }
            }
        }
        private event EventHandler<ItemChangedEventArgs> NonGenericItemChanged;

        /// <summary>
        /// Gets raised after an item changed
        /// </summary>
        public event EventHandler<ItemChangedEventArgs<T>> ItemChanged;

        /// <summary>
        /// Both events receive the same argument object, the generic event first.
        /// </summary>
        protected virtual void OnItemChanged(ItemChangedEventArgs<T> e)
        {
            RaiseGenericItemChanged(e);
            RaiseNonGenericItemChanged(e);
        }


        private void RaiseNonGenericItemChanged(ItemChangedEventArgs<T> e)
        {
            // Copying the delegate first means a handler removed after the null check is still a
            // safe call.
            var handler = NonGenericItemChanged;
            if (handler != null) handler(this, e);
        }

        private void RaiseGenericItemChanged(ItemChangedEventArgs<T> e)
        {
            var handler = ItemChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Clears the collection items
        /// </summary>
        protected override void ClearItems()
        {
            // Subscriptions are dropped here because the change notification from a clear does not
            // list the removed items, so OnCollectionChanged could not find them.
            foreach (var item in this.Items.Where(i => i != null))
            {
                UnsubscribeFromPropertyChangedEvent(item);
            }
            base.ClearItems();
        }

        /// <summary>
        /// Handles the CollectionChanged event.
        /// </summary>
        /// <param name="e"></param>
        protected override void
                OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // Old items are let go first, so an item that a Move or Replace keeps stays subscribed.
            if (e.OldItems != null)
            {
                foreach (INotifyPropertyChanged item in e.OldItems)
                {
                    UnsubscribeFromPropertyChangedEvent(item);
                }
            }
            if(e.NewItems!=null)
            {
                foreach (INotifyPropertyChanged newItem in e.NewItems)
                {
                    this.SubscribeForPropertyChangedIfNotSubscribed(newItem);
                }
            }

        }

        private void UnsubscribeFromPropertyChangedEvent(INotifyPropertyChanged item)
        {
            // This reads the field rather than the property, so an unused collection does not
            // allocate the dictionary just to remove nothing.
            if (this.dataItemPropertyChangedTokens == null
                || item == null)
                return;
            if (this.dataItemPropertyChangedTokens.ContainsKey(item))
            {
                this.dataItemPropertyChangedTokens[item].Unsubscribe();
                this.dataItemPropertyChangedTokens.Remove(item);
            }
        }

        internal Dictionary<object, WeakEvent.WeakEventToken<PropertyChangedEventArgs>> DataItemPropertyChangedTokens
        {
            get
            {
                if (this.dataItemPropertyChangedTokens == null)
                {
                    // The identity comparer tracks two items separately even when their Equals
                    // says they match.
                    this.dataItemPropertyChangedTokens = new Dictionary<object, WeakEvent.WeakEventToken<PropertyChangedEventArgs>>(new IdentityEqualityComparer<object>());
                }

                return this.dataItemPropertyChangedTokens;
            }
        }
        Dictionary<object, WeakEvent.WeakEventToken<PropertyChangedEventArgs>> dataItemPropertyChangedTokens;

        private bool IsSubscribedForPropertyChange(object item)
        {
            return this.DataItemPropertyChangedTokens.ContainsKey(item);
        }

        private void SubscribeForPropertyChangedIfNotSubscribed(object newItem)
        {
            // Dictionary.Add throws on an existing key, so an item that is already subscribed, or
            // appears twice, must be skipped.
            if (this.IsSubscribedForPropertyChange(newItem))
            {
                return;
            }

            this.SubscribeForPropertyChanged(newItem);
        }

        private void SubscribeForPropertyChanged(object newItem)
        {
            var propChanged = newItem as INotifyPropertyChanged;
            // Items that do not implement INotifyPropertyChanged are not tracked.
            if (propChanged != null)
            {
                this.DataItemPropertyChangedTokens.Add(newItem,
                        WeakEvent.Subscribe<INotifyPropertyChanged, PropertyChangedEventArgs>("PropertyChanged", propChanged, this)
                    );
            }
        }
        void IWeakEventListener<PropertyChangedEventArgs>.ReceiveWeakEvent(object sender, PropertyChangedEventArgs args)
        {
            // Sender is cast to T, so only subscribed items of type T are expected here.
            if (!NotificationsSuspended)//fire only when the notifications are not suspended
                OnItemChanged(new ItemChangedEventArgs<T>((T)sender, args.PropertyName));
        }

        
    }

}

/*
 * An observable collection whose notifications can be suspended and resumed (resuming reports one
 * reset), that adds ranges, announces each change beforehand through a cancellable
 * CollectionChanging event, and exposes PropertyChanged publicly. While suspended, derived classes
 * still see every change in OnCollectionChanged; only the events are held back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents an observable collection with suspendable notifications.
    /// </summary>
    /// <typeparam name="T">The type of the items.</typeparam>
    public class RadObservableCollection<T> : ObservableCollection<T>, ISuspendNotifications
    {
        private bool notificationsSuspended;
        private bool changedWhileSuspended;

        /// <summary>
        /// Raised before an item is added or removed, or before the collection is cleared; setting Cancel stops the change.
        /// </summary>
        public event EventHandler<CollectionChangingEventArgs> CollectionChanging;

        /// <summary>
        /// Raised when a property of the collection changes.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged
        {
            add { base.PropertyChanged += value; }
            remove { base.PropertyChanged -= value; }
        }

        /// <summary>
        /// Gets a value indicating whether notifications are suspended.
        /// </summary>
        public bool NotificationsSuspended
        {
            get { return this.notificationsSuspended; }
        }

        /// <summary>
        /// Stops raising CollectionChanged and PropertyChanged until <see cref="ResumeNotifications"/>.
        /// </summary>
        public void SuspendNotifications()
        {
            this.notificationsSuspended = true;
        }

        /// <summary>
        /// Raises the held-back notifications as one reset.
        /// </summary>
        public void ResumeNotifications()
        {
            this.notificationsSuspended = false;
            if (this.changedWhileSuspended)
            {
                this.changedWhileSuspended = false;
                this.Reset();
            }
        }

        /// <summary>
        /// Adds the items, raising one reset notification for all of them.
        /// </summary>
        public void AddRange(IEnumerable<T> items)
        {
            bool wasSuspended = this.notificationsSuspended;
            this.SuspendNotifications();
            try
            {
                foreach (T item in items)
                {
                    this.Add(item);
                }
            }
            finally
            {
                if (!wasSuspended)
                {
                    this.ResumeNotifications();
                }
            }
        }

        /// <summary>
        /// Tells listeners that the whole collection changed.
        /// </summary>
        public void Reset()
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Raises <see cref="CollectionChanging"/>.
        /// </summary>
        protected virtual void OnCollectionChanging(CollectionChangingEventArgs e)
        {
            var handler = this.CollectionChanging;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private bool IsChangeCancelled(CollectionChangeAction action, int index, object item)
        {
            var args = new CollectionChangingEventArgs(action, index, item);
            this.OnCollectionChanging(args);
            return args.Cancel;
        }

        protected override void InsertItem(int index, T item)
        {
            if (!this.IsChangeCancelled(CollectionChangeAction.Add, index, item))
            {
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            if (!this.IsChangeCancelled(CollectionChangeAction.Remove, index, this[index]))
            {
                base.RemoveItem(index);
            }
        }

        protected override void ClearItems()
        {
            if (!this.IsChangeCancelled(CollectionChangeAction.Refresh, -1, null))
            {
                base.ClearItems();
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.notificationsSuspended)
            {
                this.changedWhileSuspended = true;
                return;
            }

            base.OnCollectionChanged(e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.notificationsSuspended)
            {
                this.changedWhileSuspended = true;
                return;
            }

            base.OnPropertyChanged(e);
        }
    }
}

/*
 * Tracks IActiveAware items in order of activation, with the last list entry being the active one.
 * Activate moves an item to the end, Add either activates an item or inserts it at the front, and
 * Remove picks a successor from the end when the active item leaves. Each change of the active
 * item clears IsActive on the old item, sets it on the new one, then raises ActiveChanged with
 * one-element or empty lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    public class ActivationManager<T> where T : IActiveAware
    {
        private IList<T> items;

        public T Active
        {
            get
            {
                return items.LastOrDefault();
            }
        }

        public event EventHandler<ActivationChangedEventArgs> ActiveChanged;

        public Func<T, bool> ShouldAutoActivate { get; set; }

        public ActivationManager()
        {
            this.items = new List<T>();
        }

        /// <summary>
        /// Example: items [A,B,C] with C active; Activate(A) gives [B,C,A], sets C inactive and A
        /// active. Activating the current item does nothing, and passing null empties the whole
        /// list.
        /// </summary>
        public void Activate(T item)
        {
            var oldActive = this.Active;

            if(item != null && !item.Equals(oldActive))
            {
                this.items.Remove(item);
                this.items.Add(item);
                this.UpdateActiveItemCore(oldActive, item);
            }
            else if (item == null && oldActive != null)
            {
                this.items.Clear();
                this.UpdateActiveItemCore(oldActive, item);
            }
        }

        public void Add(T item, bool isActive)
        {
            item.TestNotNull("item");

            if (isActive)
            {
                this.Activate(item);
            }
            else
            {
                // Inserting at index 0 keeps the active item at the end and raises no event.
                this.items.Insert(0, item);
            }
        }

        public void Remove(T item)
        {
            item.TestNotNull("item");

            var oldActive = this.Active;
            this.items.Remove(item);

            // Removing an inactive item changes only the list: no IsActive change and no event.
            if (!object.Equals(oldActive, item))
            {
                return;
            }
            
            this.UpdateActiveItemWhenRemoved(oldActive, this.Active);
        }

        internal IList<T> GetItems()
        {
            return this.items;
        }

        /// <summary>
        /// Deactivates every item and empties the list without raising ActiveChanged.
        /// </summary>
        internal void Clear()
        {
            foreach (var item in this.items)
            {
                item.IsActive = false;
            }

            this.items.Clear();
        }

        private static System.Collections.IList WrapInList(T item)
        {
            return item == null ? new T[0] : new T[] { item };
        }

        private void UpdateActiveItemWhenRemoved(T oldActive, T newActive)
        {
            if (oldActive != null)
            {
                oldActive.IsActive = false;
            }

            // Rejected candidates are removed from the list, not just skipped. Example: after
            // removing active C from [A,B,C], if B is rejected it is dropped and A becomes active;
            // if both are rejected the event reports an empty added list.
            while (newActive != null && !this.ShouldAutoActivate(newActive))
            {
                this.items.Remove(newActive);
                newActive = this.items.LastOrDefault();
            }

            if (newActive != null)
            {
                newActive.IsActive = true;
            }

            this.OnActiveChanged(ActivationManager<T>.WrapInList(oldActive), ActivationManager<T>.WrapInList(newActive));
        }

        private void UpdateActiveItemCore(T oldActiveItem, T newActiveItem)
        {
            if (oldActiveItem != null)
            {
                oldActiveItem.IsActive = false;
            }

            if (newActiveItem != null)
            {
                newActiveItem.IsActive = true;
            }

            this.OnActiveChanged(ActivationManager<T>.WrapInList(oldActiveItem), ActivationManager<T>.WrapInList(newActiveItem));
        }

        private void OnActiveChanged(System.Collections.IList oldItem, System.Collections.IList newItem)
        {
            if (this.ActiveChanged == null)
            {
                return;
            }

            this.ActiveChanged(this, new ActivationChangedEventArgs(oldItem, newItem));
        }
    }
}

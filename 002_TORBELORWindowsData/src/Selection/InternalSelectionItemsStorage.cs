/*
 * Stores selected items in insertion order without duplicates. A dictionary keyed with
 * IdentityEqualityComparer answers membership checks, while a list keeps the order for indexing
 * and enumeration. Every change updates both structures together, so they always hold the same
 * items. Null is never stored.
 */
namespace TORBELOR.Windows.Data.Selection
{
    using System.Collections;
    using System.Collections.Generic;
    using TORBELOR.Windows.Controls;

    internal class InternalSelectionItemsStorage : IEnumerable<object>
    {
        private Dictionary<object, object> itemSet;
        private List<object> itemList;

        /// <summary>
        /// Copies both the dictionary and the list, so changing the copy does not affect the
        /// source. The item objects themselves are shared.
        /// </summary>
        internal InternalSelectionItemsStorage(InternalSelectionItemsStorage itemsStorage)
        {
            this.itemSet = new Dictionary<object, object>(itemsStorage.itemSet, new IdentityEqualityComparer<object>());
            this.itemList = new List<object>(itemsStorage.itemList);
        }

        internal InternalSelectionItemsStorage()
        {
            this.itemSet = new Dictionary<object, object>(new IdentityEqualityComparer<object>());
            this.itemList = new List<object>();
        }

        internal InternalSelectionItemsStorage(int capacity)
        {
            this.itemSet = new Dictionary<object, object>(capacity, new IdentityEqualityComparer<object>());
            this.itemList = new List<object>(capacity);
        }

        /// <summary>
        /// Ignores null and items the dictionary already contains, which keeps the list free of
        /// repeats.
        /// </summary>
        public void Add(object item)
        {
            if (item == null)
            {
                return;
            }
            else if (this.itemSet.ContainsKey(item))
            {
                return;
            }

            this.itemSet.Add(item, item);
            this.itemList.Add(item);
        }

        public void Clear()
        {
            this.itemSet.Clear();
            this.itemList.Clear();
        }

        public bool Contains(object item)
        {
            if (item == null)
            {
                return false;
            }

            return this.itemSet.ContainsKey(item);
        }

        public void Remove(object item)
        {
            if (item == null)
            {
                return;
            }

            // The list is touched only when the dictionary held the item. The list entry is then
            // found by reference in a linear scan.
            if (this.itemSet.Remove(item))
            {
                this.itemList.RemoveAt(this.itemList.FindIndex(x => object.ReferenceEquals(x, item)));
            }
        }

        /// <summary>
        /// Indexes the list, so the order is the order items were added, with removals closing the
        /// gaps.
        /// </summary>
        public object this[int index]
        {
            get { return this.itemList[index]; }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.itemList.GetEnumerator();
        }

        IEnumerator<object> IEnumerable<object>.GetEnumerator()
        {
            return this.itemList.GetEnumerator();
        }

        /// <summary>
        /// Reads the dictionary count, which matches the list count because both are always updated
        /// together.
        /// </summary>
        public int Count
        {
            get
            {
                return this.itemSet.Count;
            }
        }
    }
}

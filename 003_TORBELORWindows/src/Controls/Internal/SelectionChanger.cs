/*
 * The selected items of a selector, in the order they were selected. An item the selectable test
 * rejects, or one already selected, is not added, and without CanSelectMultiple an added item
 * replaces the selection. Changes made inside a BeginChangeSelection batch are reported once, when
 * the outermost batch ends, as the items removed and added overall; a change outside a batch is
 * reported at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Internal
{
    internal class SelectionChanger<T> : IList
    {
        private readonly Func<T, bool> isSelectable;
        private readonly List<T> items = new List<T>();

        /// <summary>
        /// The selection when the outermost batch began; null outside a batch.
        /// </summary>
        private List<T> itemsBeforeBatch;
        private int batchDepth;

        public SelectionChanger(Func<T, bool> isSelectable)
        {
            this.isSelectable = isSelectable;
        }

        public event SelectionChangedEventHandler SelectionChanged;

        public bool CanSelectMultiple { get; set; }

        /// <summary>
        /// Gets whether a batch of changes is open.
        /// </summary>
        public bool IsActive
        {
            get { return this.batchDepth > 0; }
        }

        public int Count
        {
            get { return this.items.Count; }
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return ((ICollection)this.items).SyncRoot; }
        }

        public object this[int index]
        {
            get
            {
                return this.items[index];
            }

            set
            {
                using (this.BeginChangeSelection())
                {
                    this.RemoveAt(index);
                    this.Insert(index, value);
                }
            }
        }

        /// <summary>
        /// Opens a batch; disposing it closes the batch and, for the outermost one, raises
        /// SelectionChanged when the selection differs from the one the batch began with.
        /// </summary>
        public IDisposable BeginChangeSelection()
        {
            if (this.batchDepth++ == 0)
            {
                this.itemsBeforeBatch = new List<T>(this.items);
            }

            return new Batch(this);
        }

        public int Add(object value)
        {
            this.Insert(this.items.Count, value);
            return this.IndexOf(value);
        }

        public void Insert(int index, object value)
        {
            var item = (T)value;
            if (this.items.Contains(item) || !this.isSelectable(item))
            {
                return;
            }

            using (this.BeginChangeSelection())
            {
                if (!this.CanSelectMultiple)
                {
                    this.items.Clear();
                    index = 0;
                }

                this.items.Insert(index, item);
            }
        }

        public void Remove(object value)
        {
            int index = this.IndexOf(value);
            if (index >= 0)
            {
                this.RemoveAt(index);
            }
        }

        public void RemoveAt(int index)
        {
            using (this.BeginChangeSelection())
            {
                this.items.RemoveAt(index);
            }
        }

        public void Clear()
        {
            using (this.BeginChangeSelection())
            {
                this.items.Clear();
            }
        }

        public bool Contains(object value)
        {
            return ((IList)this.items).Contains(value);
        }

        public int IndexOf(object value)
        {
            return ((IList)this.items).IndexOf(value);
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)this.items).CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }

        private void EndChangeSelection()
        {
            if (--this.batchDepth > 0)
            {
                return;
            }

            var before = this.itemsBeforeBatch;
            this.itemsBeforeBatch = null;

            var removed = before.Where(item => !this.items.Contains(item)).ToList();
            var added = this.items.Where(item => !before.Contains(item)).ToList();
            if ((removed.Count > 0 || added.Count > 0) && this.SelectionChanged != null)
            {
                this.SelectionChanged(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent, removed, added));
            }
        }

        private sealed class Batch : IDisposable
        {
            private SelectionChanger<T> owner;

            public Batch(SelectionChanger<T> owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                if (this.owner != null)
                {
                    this.owner.EndChangeSelection();
                    this.owner = null;
                }
            }
        }
    }
}

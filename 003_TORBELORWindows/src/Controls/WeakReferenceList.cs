using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A list that holds its items weakly; the indexer gives null for an item that was collected.
    /// </summary>
    public class WeakReferenceList<T> where T : class
    {
        private readonly List<WeakReference> items = new List<WeakReference>();

        public int Count
        {
            get { return this.items.Count; }
        }

        public T this[int index]
        {
            get { return (T)this.items[index].Target; }
        }

        public void Add(T item)
        {
            this.items.Add(new WeakReference(item));
        }

        public void Remove(T item)
        {
            this.items.RemoveAll(reference => reference.Target == item);
        }

        public void RemoveAt(int index)
        {
            this.items.RemoveAt(index);
        }
    }
}

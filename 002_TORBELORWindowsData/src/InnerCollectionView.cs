/*
 * A queryable view over its own private ObservableCollection<object>: IList writes go to that
 * collection, and reads and indexing go through the view. Because indices refer to view order,
 * writes by index first look up the view item and then act on its first equal entry in the source.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal class InnerCollectionView : QueryableCollectionView, IList
    {
        private ObservableCollection<object> viewList;

        public InnerCollectionView()
            : base(new ObservableCollection<object>())
        {
            viewList = SourceCollection as ObservableCollection<object>;
        }


        void ICollection.CopyTo(Array array, int index)
        {
            this.InternalList.CopyTo(array, index);
        }

        int ICollection.Count
        {
            get { return Count; }
        }


        bool ICollection.IsSynchronized
        {
            get { return false; }
        }


        public object SyncRoot
        {
            get { return this.GetSyncRoot(); }
        }

        public int Add(object value)
        {
            return ((IList)viewList).Add(value);
        }

        public void Clear()
        {
            viewList.Clear();
        }

        public void Insert(int index, object value)
        {
            viewList.Insert(index, value);
        }

        bool IList.IsFixedSize
        {
            get { return false; }
        }

        bool IList.IsReadOnly
        {
            get { return false; }
        }

        public override void Remove(object value)
        {
            viewList.Remove(value);
        }

        public override void RemoveAt(int index)
        {
            // The view index is mapped to an item first; Remove then deletes the first equal item
            // in the source, whose position can differ from the view position.
            viewList.Remove(this[index]);
        }

        public object this[int index]
        {
            get { return this.GetItemAt(index); }
            set
            {
                // The view item at index is located in the source with IndexOf, so with equal
                // duplicates the first one is replaced.
                int sourceIndex = viewList.IndexOf(this.GetItemAt(index));
                viewList[sourceIndex] = value;
            }
        }

        protected override IQueryable CreateView()
        {
            // With an empty source, the source queryable is returned directly instead of the base
            // class's view.
            if (viewList.Count > 0)
            {
                return base.CreateView();
            }
            return this.QueryableSourceCollection;
        }
    }
}

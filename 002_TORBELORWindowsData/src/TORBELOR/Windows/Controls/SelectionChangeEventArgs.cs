/*
 * Routed event args for SelectionChanged, holding read-only views of the added and removed items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    public class SelectionChangeEventArgs : RadRoutedEventArgs
    {
        private ReadOnlyCollection<object> added;
        private ReadOnlyCollection<object> removed;

        public ReadOnlyCollection<object> RemovedItems
        {
            get
            {
                return this.removed;
            }
        }

        public ReadOnlyCollection<object> AddedItems
        {
            get
            {
                return this.added;
            }
        }

        /// <summary>
        /// ReadOnlyCollection wraps the given lists without copying, so later changes to them show
        /// through; a null list throws ArgumentNullException.
        /// </summary>
        public SelectionChangeEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            this.added = new ReadOnlyCollection<object>(addedItems);
            this.removed = new ReadOnlyCollection<object>(removedItems);
        }
    }
}

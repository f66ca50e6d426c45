/*
 * Cancelable routed event args for SelectionChanging, holding read-only views of the proposed
 * added and removed items. A listener vetoes the change through the Cancel flag that
 * DataControl.RequestSelectionChange reads.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace TORBELOR.Windows.Controls
{
    public class SelectionChangingEventArgs : CancelRoutedEventArgs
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
        /// Set only by the constructors: true for the two-list overload, the caller's value for the
        /// three-argument one.
        /// </summary>
        public bool IsCancelable
        {
            get;
            private set;
        }

        /// <summary>
        /// Used by DataControl.RequestSelectionChange, so those requests report IsCancelable as
        /// true.
        /// </summary>
        public SelectionChangingEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            this.IsCancelable = true;
            this.added = new ReadOnlyCollection<object>(addedItems);
            this.removed = new ReadOnlyCollection<object>(removedItems);
        }

        /// <summary>
        /// Lets a caller raise the event with IsCancelable set to false.
        /// </summary>
        public SelectionChangingEventArgs(IList<object> addedItems, IList<object> removedItems, bool isCancelable)
        {
            this.IsCancelable = isCancelable;
            this.added = new ReadOnlyCollection<object>(addedItems);
            this.removed = new ReadOnlyCollection<object>(removedItems);
        }
    }
}

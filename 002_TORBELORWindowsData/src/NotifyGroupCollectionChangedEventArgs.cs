/*
 * Carries the data for one group collection change: the affected group, the action, the old and
 * new items and their starting indexes. The class has no constructor arguments and all setters are
 * internal. Only code in this assembly fills an instance, one property at a time after creating
 * it. Values that are not assigned keep their defaults: null for the group and the lists, and 0
 * for both indexes.
 */
using System;
using System.Collections;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Provides data for the <see cref="INotifyGroupCollectionChanged.GroupCollectionChanged" /> event.
    /// </summary>
    public class NotifyGroupCollectionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The group whose collection of child groups or items changed.
        /// </summary>
        private IGroup affectedGroup;
        private NotifyGroupCollectionChangedAction action;
        /// <summary>
        /// Stays null when the action involves no removed or replaced items.
        /// </summary>
        private IList oldItems;
        private IList newItems;
        /// <summary>
        /// Defaults to 0 when not assigned, so the value alone does not distinguish an unset index
        /// from the first position.
        /// </summary>
        private int newStartingIndex;
        private int oldStartingIndex;
        
        /// <summary>
        /// Gets the affected group.
        /// </summary>
        public IGroup AffectedGroup
        {
            get { return affectedGroup; }
            internal set { affectedGroup = value; }
        }
        
        /// <summary>
        /// Gets the action that caused the event.
        /// </summary>
        public NotifyGroupCollectionChangedAction Action
        {
            get { return action; }
            internal set { action = value; }
        }

        /// <summary>
        /// Gets the list of new items involved in the change.
        /// </summary>
        public IList NewItems
        {
            get { return newItems; }
            internal set { newItems = value; }
        }

        /// <summary>
        /// Gets the index at which the change occurred.
        /// </summary>
        public int NewStartingIndex
        {
            get { return newStartingIndex; }
            internal set { newStartingIndex = value; }
        }

        /// <summary>
        /// Gets the list of items affected by a replace, remove, or move action.
        /// </summary>
        public IList OldItems
        {
            get { return oldItems; }
            internal set { oldItems = value; }
        }

        /// <summary>
        /// Gets the index at which a remove, replace or move occurred.
        /// </summary>
        public int OldStartingIndex
        {
            get { return oldStartingIndex; }
            internal set { oldStartingIndex = value; }
        }
    }
}

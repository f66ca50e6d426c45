/*
 * Describes a pending change to a collection, namely its action, index and item, and lets a
 * handler veto it by setting Cancel.
 */
using System;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Provides information about the CollectionChanging event and allows to cancel the operation.
    /// </summary>
    public class CollectionChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the CollectionChangingEventArgs class.
        /// </summary>
        public CollectionChangingEventArgs(CollectionChangeAction action, int index, object item)
        {
            // Cancel is not set here, so it starts false and the change goes ahead unless a
            // handler sets it.
            this.Action = action;
            this.Index = index;
            this.Item = item;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the method should cancel the event.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// This overload leaves Index at 0 and Item null, so only Action carries information.
        /// </summary>
        public CollectionChangingEventArgs(CollectionChangeAction action)
        {
            this.Action = action;
        }

        /// <summary>
        /// Gets or sets the item that this event refers to.
        /// </summary>
        public object Item { get; set; }

        /// <summary>
        /// Gets or sets the index of the Item.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// Gets or sets a value describing the action that triggered the event.
        /// </summary>
        public CollectionChangeAction Action { get; set; }
    }
}

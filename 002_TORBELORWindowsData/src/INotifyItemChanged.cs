/*
 * A collection that reports property changes of its items.
 */
using System;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Notifies that a property of an item changed.
    /// </summary>
    public interface INotifyItemChanged
    {
        /// <summary>
        /// Raised after a property of an item changed.
        /// </summary>
        event EventHandler<ItemChangedEventArgs> ItemChanged;
    }
}

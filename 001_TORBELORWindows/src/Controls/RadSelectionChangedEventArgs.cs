using System.Collections;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Event data for the routed event that <see cref="RadSelectionChangedEventHandler"/> handles.
    /// </summary>
    public class RadSelectionChangedEventArgs : RadRoutedEventArgs
    {
        public RadSelectionChangedEventArgs(RoutedEvent routedEvent, object source, IList removedItems, IList addedItems)
            : base(routedEvent, source)
        {
            this.RemovedItems = removedItems;
            this.AddedItems = addedItems;
        }

        /// <summary>
        /// Gets the items that were deselected.
        /// </summary>
        public IList RemovedItems { get; private set; }

        /// <summary>
        /// Gets the items that were selected.
        /// </summary>
        public IList AddedItems { get; private set; }
    }
}

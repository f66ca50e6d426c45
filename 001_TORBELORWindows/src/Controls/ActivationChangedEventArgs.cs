/*
 * Carries the items that lost and gained active status in one change; the constructor takes the
 * removed list first, then the added list.
 */
using System.Windows;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
    public class ActivationChangedEventArgs : RadRoutedEventArgs
    {
        public System.Collections.IList AddedItems { get; private set; }

        public System.Collections.IList RemovedItems { get; private set; }

        public ActivationChangedEventArgs(System.Collections.IList removedItems, System.Collections.IList addedItems)
        {
            this.RemovedItems = removedItems;
            this.AddedItems = addedItems;
        }
    }
}

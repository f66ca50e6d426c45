/*
 * Holds filter descriptors in an observable collection and keeps each descriptor at most once.
 */
using System;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents an observable collection of <see cref="IFilterDescriptor"/> elements.
    /// </summary>
    public class FilterDescriptorCollection : ObservableItemCollection<IFilterDescriptor>
    {
        /// <summary>
        /// Inserts the item at the specified <paramref name="index"/>.
        /// </summary>
        /// <param name="index">The index at which to insert the item.</param>
        /// <param name="item">The item to insert.</param>
        protected override void InsertItem(int index, IFilterDescriptor item)
        {
            // Contains uses the default equality for the item, so adding a descriptor already
            // present is silently ignored rather than throwing or moving it.
            if (this.Contains(item))
            {
                return;
            }

            base.InsertItem(index, item);
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using TORBELOR.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Represents extension methods for <see cref="ItemsControlSelector"/>.
    /// </summary>
    public static class ItemsControlSelectorExtensions
    {
        /// <summary>
        /// Gets the container at a specified index.
        /// </summary>
        /// <param name="selector">The <see cref="ItemsControlSelector" /> instance.</param>
        /// <param name="index">Position of the item whose generator is needed.</param>
        /// <returns>Returns an <see cref="ISelectorItem"/> instance containing the desired data item, or null
        /// if the data item is not associated with an <see cref="ISelectorItem"></see>.</returns>
        public static ISelectorItem ContainerFromIndex(this ItemsControlSelector selector, int index)
        {
            return selector.ItemContainerGenerator.ContainerFromIndex(index) as ISelectorItem;
        }

        /// <summary>
        /// Gets the container for the specified item or container.
        /// </summary>
        /// <param name="selector">The <see cref="ItemsControlSelector" /> instance.</param>
        /// <param name="item">Data item (or its container) whose <see cref="ISelectorItem"/> should be retrieved.</param>
        /// <returns>Returns an <see cref="ISelectorItem"/> instance containing the desired data item, or null
        /// if the data item (or its container) is not associated with an <see cref="ISelectorItem"></see>.</returns>
        public static ISelectorItem ContainerFromItemOrContainer(this ItemsControlSelector selector, object item)
        {
            return item as ISelectorItem ?? selector.ItemContainerGenerator.ContainerFromItem(item) as ISelectorItem;
        }
    }
}

/*
 * Describes one selection change as a list of newly selected items and a list of unselected items,
 * plus a cancelable flag. The Reverse extension builds the opposite change.
 */
namespace TORBELOR.Windows.Data.Selection
{
    using System.Collections.Generic;

    internal class ItemSelectionChange
    {
        public ItemSelectionChange()
        {
            this.SelectedItems = new List<object>();
            this.UnselectedItems = new List<object>();
            this.IsCancelable = true;
        }

        /// <summary>
        /// Stores the given lists without copying them.
        /// </summary>
        public ItemSelectionChange(IList<object> selectedItems, IList<object> unselectedItems)
        {
            this.SelectedItems = selectedItems;
            this.UnselectedItems = unselectedItems;
            this.IsCancelable = true;
        }

        public IList<object> SelectedItems { get; private set; }

        public IList<object> UnselectedItems { get; private set; }

        /// <summary>
        /// Is true when either list has at least one item.
        /// </summary>
        public bool HasChanges
        {
            get { return this.SelectedItems.Count > 0 || this.UnselectedItems.Count > 0; }
        }

        public bool IsCancelable { get; internal set; }
    }

    internal static class ItemSelectionChangeExtensions
    {
        /// <summary>
        /// Swaps the two lists and keeps IsCancelable. For example, selected {A} and unselected {B}
        /// become selected {B} and unselected {A}, and both objects share the same list instances.
        /// </summary>
        internal static ItemSelectionChange Reverse(this ItemSelectionChange selectionToReverse)
        {
            return new ItemSelectionChange(selectionToReverse.UnselectedItems, selectionToReverse.SelectedItems) { IsCancelable = selectionToReverse.IsCancelable };
        }
    }
}

/*
 * Keeps at most one item selected. Programmatic requests are trimmed to their first item and
 * normally replace the current selection, except that deselecting an item that is not selected
 * leaves the selection untouched. Clicks always ask to replace the selection, but a click that
 * requests exactly the current selection has its request emptied. The behavior edits the
 * SelectionState it is given and returns it.
 */
#region References

using System;
using System.Linq;
using System.Windows;

using TORBELOR.Windows.Controls.Primitives;

#endregion

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// A single selection merge behavior allowing selecting only one item.
    /// </summary>
    public sealed class SingleSelectionBehavior : ISelectionBehavior
    {
        /// <summary>
        /// Only returned by GetKeyboardModifiersState; the selection logic does not read it.
        /// </summary>
        private KeyboardModifiersState keyboardModifiersState;

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleSelectionBehavior"/> class.
        /// </summary>
        public SingleSelectionBehavior()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SingleSelectionBehavior"/> class.
        /// </summary>
        /// <param name="state">The state of the keyboard modifiers.</param>
        public SingleSelectionBehavior(KeyboardModifiersState state)
        {
            this.keyboardModifiersState = state;
        }

        /// <summary>
        /// Returns false as single selection is currently enabled.
        /// </summary>
        bool ISelectionBehavior.CanSelectMultiple
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the items for selection.
        /// </summary>
        /// <param name="selectionState">State of the selection.</param>
        /// <returns></returns>
        SelectionState ISelectionBehavior.GetItemsForSelection(SelectionState selectionState)
        {
            // Only the first requested item matters; null means nothing was requested.
            var itemsForSelection = selectionState.ItemsForSelection.FirstOrDefault();
            // Example: A is selected and code asks to deselect B; CurrentItemsState is false and B
            // is not in the previous selection, so A is kept. Asking to select B, or to deselect
            // A, clears the previous selection.
            if (selectionState.CurrentItemsState.HasValue && !selectionState.CurrentItemsState.Value && itemsForSelection != null && !selectionState.PreviousSelectedItems.Contains(itemsForSelection))
            {
                selectionState.ClearPreviousSelectedItems = false;
            }
            else
            {
                selectionState.ClearPreviousSelectedItems = true;
            }

            // Trims a multi-item request to its first item; an empty request stays empty.
            if (itemsForSelection != null)
            {
                selectionState.ItemsForSelection.Clear();
                selectionState.ItemsForSelection.Add(itemsForSelection);
            }

            return selectionState;
        }

        /// <summary>
        /// Gets the items for selection on user interaction.
        /// </summary>
        /// <param name="selectionState">State of the selection.</param>
        /// <returns></returns>
        SelectionState ISelectionBehavior.GetItemsForSelectionOnUserInteraction(SelectionState selectionState)
        {
            var previousSelectedItems = selectionState.PreviousSelectedItems.ToList().OfType<object>().ToList();
            var itemsForSelection = selectionState.ItemsForSelection.ToList().OfType<object>().ToList();

            // Every click replaces the previous selection.
            selectionState.ClearPreviousSelectedItems = true;

            // The sets match when the counts agree and every previous item is requested. Example:
            // with A selected, clicking A empties the request, while clicking B keeps B, which
            // then replaces A.
            if (previousSelectedItems.Count == itemsForSelection.Count && previousSelectedItems.Intersect(itemsForSelection).Count() == previousSelectedItems.Count)
            {
                selectionState.ItemsForSelection.Clear();
            }

            return selectionState;
        }

        /// <summary>
        /// Gets the state of the keyboard modifieres.
        /// </summary>
        /// <returns></returns>
        public KeyboardModifiersState GetKeyboardModifiersState()
        {
            // Built lazily; the delegates read KeyboardModifiers when invoked.
            if (this.keyboardModifiersState == null)
            {
                this.keyboardModifiersState = new KeyboardModifiersState
                {
                    IsAltDown = () => KeyboardModifiers.IsAltDown,
                    IsControlDown = () => KeyboardModifiers.IsControlDown,
                    IsShiftDown = () => KeyboardModifiers.IsShiftDown
                };
            }

            return this.keyboardModifiersState;
        }
    }
}

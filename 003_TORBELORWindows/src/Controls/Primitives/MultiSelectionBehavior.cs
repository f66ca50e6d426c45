/*
 * Turns list clicks into toggles: every click adds or removes the clicked items without clearing
 * the rest of the selection, and no modifier key enters the decision. Programmatic requests pass
 * through unchanged unless they are empty, in which case the selection is cleared. The behavior
 * edits the SelectionState it is given and returns it.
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
    /// A multiple selection merge behavior.
    /// </summary>
    public sealed class MultiSelectionBehavior : ISelectionBehavior
    {
        /// <summary>
        /// Used only by GetKeyboardModifiersState; the selection logic here does not read it.
        /// </summary>
        private KeyboardModifiersState keyboardModifiersState;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSelectionBehavior"/> class.
        /// </summary>
        public MultiSelectionBehavior()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiSelectionBehavior"/> class.
        /// </summary>
        /// <param name="state">The state of the keyboard modifiers.</param>
        public MultiSelectionBehavior(KeyboardModifiersState state)
        {
            this.keyboardModifiersState = state;
        }

        /// <summary>
        /// Returns true if multiple selection is currently enabled.
        /// </summary>
        bool ISelectionBehavior.CanSelectMultiple
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the items for selection.
        /// </summary>
        /// <param name="selectionState">State of the selection.</param>
        /// <returns></returns>
        SelectionState ISelectionBehavior.GetItemsForSelection(SelectionState selectionState)
        {
            // Same rule as the extended behavior: an empty request clears, and anything else keeps
            // the caller's flag.
            var itemsForSelection = selectionState.ItemsForSelection.ToList().OfType<object>().ToList();
            if (!itemsForSelection.Any())
            {
                selectionState.ClearPreviousSelectedItems = true;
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

            // If the user clicks with the right mouse button and the target item is currently selected
            // the selection should remain the same, i.e. do not deselect our currently selected items
            if (selectionState.MouseState == SelectionMouseState.Right && previousSelectedItems.Intersect(itemsForSelection).Any())
            {
                selectionState.ItemsForSelection.Clear();
                return selectionState;
            }

            // Selects unless every requested item is already selected. Example: with A and C
            // selected, clicking C gives 1 equals 1, so false and C is deselected; requesting B
            // and C gives 1 against 2, so true and both become selected.
            selectionState.CurrentItemsState = previousSelectedItems.Intersect(itemsForSelection).Count() != itemsForSelection.Count;
            // Keeping the previous selection is what lets a plain click add to it.
            selectionState.ClearPreviousSelectedItems = false;

            return selectionState;
        }

        /// <summary>
        /// Gets the state of the keyboard modifieres.
        /// </summary>
        /// <returns></returns>
        public KeyboardModifiersState GetKeyboardModifiersState()
        {
            // Built lazily on the first call; the delegates query KeyboardModifiers whenever they
            // are invoked.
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

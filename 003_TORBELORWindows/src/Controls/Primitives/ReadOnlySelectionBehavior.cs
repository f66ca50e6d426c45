/*
 * Keeps the selection under program control only: user clicks are dropped, and requests made in
 * code are cut down to at most one item, which replaces the current selection. The behavior edits
 * the SelectionState it is given and returns it. It reads modifier keys only when
 * GetKeyboardModifiersState is called.
 */
#region References

using System.Linq;
using System.Windows;

using TORBELOR.Windows.Controls.Primitives;

#endregion

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// A read-only selection behavior allowing only one item and ignoring user interaction.
    /// </summary>
    public sealed class ReadOnlySelectionBehavior : ISelectionBehavior
    {
        /// <summary>
        /// Not read by the selection methods here; it is only returned by
        /// GetKeyboardModifiersState.
        /// </summary>
        private KeyboardModifiersState keyboardModifiersState;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlySelectionBehavior"/> class.
        /// </summary>
        public ReadOnlySelectionBehavior()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadOnlySelectionBehavior"/> class.
        /// </summary>
        /// <param name="state">The state of the keyboard modifiers.</param>
        public ReadOnlySelectionBehavior(KeyboardModifiersState state)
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
            var itemsForSelection = selectionState.ItemsForSelection.ToList().OfType<object>().ToList();
            // Every programmatic request clears first, so an empty request clears the selection
            // and a single item replaces it.
            selectionState.ClearPreviousSelectedItems = true;
            // Example: a request for A, B and C becomes just A, the first in request order.
            if (itemsForSelection.Count > 1)
            {
                selectionState.ItemsForSelection.Clear();
                selectionState.ItemsForSelection.Add(itemsForSelection.First());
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
            // Every click, with any button or modifier, ends with no items requested.
            selectionState.ItemsForSelection.Clear();
            return selectionState;
        }

        /// <summary>
        /// Gets the state of the keyboard modifieres.
        /// </summary>
        /// <returns></returns>
        public KeyboardModifiersState GetKeyboardModifiersState()
        {
            // Built lazily; each delegate reads KeyboardModifiers when invoked.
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

/*
 * Turns a click on a list item into a selection request under extended rules: a plain click
 * replaces the selection, Control toggles one item, Shift selects a range from the stored anchor,
 * and Control with Shift adds a range. The selection helper passes a SelectionState holding the
 * requested items, the current selection, the full item list, the anchor and the mouse button; the
 * behavior edits that same object and returns it. Modifier keys are read through a
 * KeyboardModifiersState, either supplied to the constructor or created on first use.
 */
#region References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using TORBELOR.Windows.Controls.Primitives;

#endregion

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// An extended selection behavior supporting Control and Shift modifiers.
    /// </summary>
    public sealed class ExtendedSelectionBehavior : ISelectionBehavior
    {
        /// <summary>
        /// Stays null until GetKeyboardModifiersState runs, unless a state was passed in; a
        /// supplied state replaces live keyboard reads.
        /// </summary>
        private KeyboardModifiersState keyboardModifiersState;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedSelectionBehavior"/> class.
        /// </summary>
        public ExtendedSelectionBehavior()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExtendedSelectionBehavior"/> class.
        /// </summary>
        /// <param name="state">The current state of the keyboard modifiers.</param>
        public ExtendedSelectionBehavior(KeyboardModifiersState state)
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
            // Snapshots the requested items; an empty request is treated as clearing the
            // selection, otherwise the flag is left as the caller set it.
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
            // Copies are taken because ItemsForSelection is cleared and refilled below while these
            // lists are still in use.
            var previousSelectedItems = selectionState.PreviousSelectedItems.ToList().OfType<object>().ToList();
            var itemsForSelection = selectionState.ItemsForSelection.ToList().OfType<object>().ToList();

            var itemsCollection = new List<object>(selectionState.Items.OfType<object>());

            // If the user clicks with the right mouse button and the target item is currently selected
            // the selection should remain the same, i.e. do not deselect our currently selected items
            if (selectionState.MouseState == SelectionMouseState.Right && previousSelectedItems.Intersect(itemsForSelection).Any())
            {
                selectionState.ItemsForSelection.Clear();
                return selectionState;
            }

            // Modifiers are read at this moment, so the outcome depends on the keys held when the
            // interaction reaches the behavior.
            var modifiersState = this.GetKeyboardModifiersState();

            // If I'm also pressing Control - select this item but also keep the old selection.
            if (modifiersState.IsControlDown())
            {
                // Both Control branches keep the current selection and need at least one requested
                // item, read from index 0.
                selectionState.ClearPreviousSelectedItems = false;

                if (modifiersState.IsShiftDown())
                {
                    // Select everything between the anchor and the target.
                    var from = selectionState.Anchor;
                    // Example: with items A to E and the anchor on B, a Control+Shift click on D
                    // requests B, C and D without clearing, then moves the anchor to D.
                    var to = selectionState.ItemsForSelection[0];

                    selectionState.ItemsForSelection.Clear();

                    foreach (var item in SelectItems(from, to, itemsCollection))
                    {
                        selectionState.ItemsForSelection.Add(item);
                    }

                    selectionState.Anchor = to;
                }
                else
                {
                    // Toggle the selection of the item under the mouse.
                    var item = selectionState.ItemsForSelection[0];
                    // An item that is already selected gives false and is deselected; any other
                    // item gives true and is selected. The anchor moves to the clicked item either
                    // way.
                    selectionState.CurrentItemsState = !selectionState.PreviousSelectedItems.Contains(item);
                    selectionState.Anchor = item;
                }
            }
            // If Shift is pressed - select everything from the last selected item until here.
            else if (modifiersState.IsShiftDown())
            {
                selectionState.ClearPreviousSelectedItems = true;

                // Example: with the anchor on B, a Shift click on D replaces the selection with B,
                // C and D. The anchor is not moved here, so a following Shift click on A gives B
                // then A. With no anchor, the range starts at the first item of Items, which then
                // must not be empty.
                var to = selectionState.ItemsForSelection[0];
                var from = selectionState.Anchor == null ? itemsCollection[0] : selectionState.Anchor;

                selectionState.ItemsForSelection.Clear();

                foreach (var item in SelectItems(from, to, itemsCollection))
                {
                    selectionState.ItemsForSelection.Add(item);
                }
            }
            // Just normal left-mouse click - replace current selection with this item.
            else
            {
                selectionState.ClearPreviousSelectedItems = true;
                // The clicked item becomes the anchor for later Shift clicks.
                selectionState.Anchor = selectionState.ItemsForSelection[0];
                selectionState.CurrentItemsState = true;
            }

            return selectionState;
        }

        /// <summary>
        /// Gets the state of the keyboard modifieres.
        /// </summary>
        /// <returns></returns>
        public KeyboardModifiersState GetKeyboardModifiersState()
        {
            // The delegates call KeyboardModifiers each time they are invoked, so the one cached
            // instance always reports the keys held at that moment.
            if (this.keyboardModifiersState == null)
            {
                this.keyboardModifiersState = new KeyboardModifiersState
                {
                    IsControlDown = () => KeyboardModifiers.IsControlDown,
                    IsAltDown = () => KeyboardModifiers.IsAltDown,
                    IsShiftDown = () => KeyboardModifiers.IsShiftDown
                };
            }

            return this.keyboardModifiersState;
        }

        /// <summary>
        /// Returns the items between the two positions inclusive, ordered from from towards to; a
        /// null from starts at items[0].
        /// </summary>
        private static IList SelectItems(object from, object to, IList items)
        {
            if (from == null)
            {
                from = items[0];
            }

            var fromIndex = items.IndexOf(from);
            var toIndex = items.IndexOf(to);

            // Example: fromIndex 3 and toIndex 1 skip 1 and take 3, giving positions 1, 2 and 3,
            // which are then reversed to 3, 2, 1.
            var itemsForSelection = items.OfType<object>().Skip(Math.Min(fromIndex, toIndex)).Take(Math.Abs(toIndex - fromIndex) + 1);

            return fromIndex < toIndex ? itemsForSelection.ToList() : itemsForSelection.Reverse().ToList();
        }
    }
}

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Exposes several methods and properties that aim to help the selection process with many different ways.
    /// </summary>
    public interface ISelectionBehavior
    {
        /// <summary>
        /// Gets a value whether multiple items can be selected at the same time.
        /// </summary>
        bool CanSelectMultiple { get; }

        /// <summary>
        /// Gets the items expected to be selected.
        /// The calculation is based upon the other parameters of SelectionState
        /// and on the type of selection.
        /// </summary>
        SelectionState GetItemsForSelection(SelectionState selectionState);

        /// <summary>
        /// Gets the items expected to be selected, when the user interact with the UI.
        /// The calculation is based upon the other parameters of SelectionState,
        /// the type of selection and the keyboard modifers.
        /// </summary>
        SelectionState GetItemsForSelectionOnUserInteraction(SelectionState selectionState);

        /// <summary>
        /// Gets the keyboard modifiers state based upon the current key pressed states.
        /// </summary>
        KeyboardModifiersState GetKeyboardModifiersState();
    }
}

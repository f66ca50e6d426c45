namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Determines what a text input selects when it gets focus.
    /// </summary>
    public enum SelectionOnFocus
    {
        /// <summary>
        /// The selection is left as it is.
        /// </summary>
        Unchanged,

        /// <summary>
        /// All text is selected.
        /// </summary>
        SelectAll
    }
}

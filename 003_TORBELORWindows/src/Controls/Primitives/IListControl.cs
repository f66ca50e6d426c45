using System.Collections;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Represents an abstraction of a control with an internal list of items.
    /// </summary>
    public interface IListControl
    {
        /// <summary>
        /// Gets the list of items.
        /// </summary>
        IList Items { get; }

        /// <summary>
        /// Gets the currently highlighted index.
        /// </summary>
        int HighlightedIndex { get; }

        /// <summary>
        /// Scrolls the item at a given index into view.
        /// </summary>
        /// <param name="index">The index of the item.</param>
        void ScrollIntoView(int index);
    }
}

namespace TORBELOR.Windows.Controls.Primitives
{
    using System;

    /// <summary>
    /// Represents a view of the result when searching through <see cref="IValueRetriever"/>.
    /// If an item is matched, both the index and the item would be resolved, otherwise
    /// the index would be -1 and the item - null.
    /// </summary>
    public interface IItemSearchResult
    {
        /// <summary>
        /// Gets the index of the matched items in the source collection.
        /// </summary>
        /// <value>The index of the item.</value>
        int Index { get; }

        /// <summary>
        /// Gets the value resolved for the item.
        /// </summary>
        /// <value>The string value.</value>
        object Value { get; }

        /// <summary>
        /// Gets the item at the given index.
        /// </summary>
        /// <value>The string value.</value>
        object Item { get; }
    }
}

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Represents basic list item functionality.
    /// </summary>
    internal interface IListItem
    {
        /// <summary>
        /// Gets whether the item is highlighted.
        /// </summary>
        bool IsHighlighted { get; }

        /// <summary>
        /// Changes the highlight of the item.
        /// </summary>
        /// <param name="isHighlighted">Indicates whether the item is highlighted or not.</param>
        void ChangeHighlight(bool isHighlighted);
    }
}

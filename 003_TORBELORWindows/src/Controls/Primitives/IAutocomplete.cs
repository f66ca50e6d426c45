namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines a control contract for autocompletion functionality.
    /// </summary>
    public interface IAutocomplete
    {
        /// <summary>
        /// Gets the text of the selected item to be displayed in the text source
        /// during autocompletion.
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets an <see cref="IValueRetriever" /> implementation that
        /// specifies how the text for the selected item is retrieved.
        /// If this value is not supplied, the selected item are queried for ToString()
        /// value.
        /// </summary>
        IValueRetriever TextRetriever { get; }

        /// <summary>
        /// Gets an <see cref="IValueRetriever" /> implementation that
        /// specifies how the ValueMemberPath of the selected item is retrieved.
        /// If this value is not supplied, the selected item are queried for ToString()
        /// value.
        /// </summary>
        IValueRetriever ValueRetriever { get; }

        /// <summary>
        /// Gets an <see cref="IItemSearchControl" /> implementation that
        /// is used for filtering data when autocompletion occurs.
        /// </summary>
        IItemSearchControl ItemSearch { get; }
    }
}

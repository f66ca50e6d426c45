namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines basic contract for retrieving values for items.
    /// </summary>
    public interface IValueRetriever
    {
        /// <summary>
        /// Gets the value of the property path.
        /// </summary>
        /// <param name="item">The item in which the property path lies.</param>
        /// <returns>The value of the given property path.</returns>
        object GetValue(object item);
    }
}

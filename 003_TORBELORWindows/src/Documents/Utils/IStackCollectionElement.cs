namespace TORBELOR.Windows.Documents.Utils
{
    /// <summary>
    /// Defines that the element can be put in StackCollection classes
    /// </summary>
    public interface IStackCollectionElement
    {
        #region Properties
    
        /// <summary>
        /// Gets the name of the element, used as a key in StackCollections.
        /// </summary>
        /// <value>The name of the element</value>
        string Name { get; }
	
        #endregion    
    }
}

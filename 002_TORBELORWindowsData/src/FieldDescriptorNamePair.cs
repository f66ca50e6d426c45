/*
 * Pairs the name of a parent field descriptor with the name of a child descriptor as plain
 * settable strings; the parameterless constructor leaves both null until they are set, while the
 * two-argument one fills both. Equality is not overridden, so two pairs holding the same names are
 * still distinct objects.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a generic pair that consists of 
    /// the names of <see cref="FieldDescriptorBase"/> instance 
    /// and the parent <see cref="FieldDescriptorBase.Name"/>.
    /// </summary>
    public class FieldDescriptorNamePair
    {
        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="FieldDescriptorNamePair"/> class.
        /// </summary>
        public FieldDescriptorNamePair()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldDescriptorNamePair"/> class.
        /// </summary>
        /// <param name="parentDescriptorFieldName">The name of the parent descriptor.</param>
        /// <param name="childFieldDescriptorName">The name of the child descriptor.</param>
        public FieldDescriptorNamePair(string parentDescriptorFieldName, string childFieldDescriptorName)
        {
            // Neither name is validated, so null or empty names are stored as given.
            ParentFieldDescriptorName = parentDescriptorFieldName;
            ChildFieldDescriptorName = childFieldDescriptorName;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets a <see cref="FieldDescriptorBase.Name"/> of the parent descriptor.
        /// </summary>
        public string ParentFieldDescriptorName { get; set; }

        /// <summary>
        /// Gets a <see cref="FieldDescriptorBase.Name"/> of the child descriptor.
        /// </summary>
        public string ChildFieldDescriptorName { get; set; }
        #endregion
    }
}

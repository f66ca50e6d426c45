using System;
using System.Reflection;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Class which represents a persistence provider which provides a list
    /// of <see cref="PropertyInfo"/> objects representing the properties of the element 
    /// that should be persisted.
    /// </summary>
    internal class DefaultPropertyProvider : IPropertyProvider, IPersistenceProvider
    {
        /// <summary>
        /// The properties of the specified type.
        /// </summary>
        private PropertyInfo[] properties;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultPropertyProvider"/> class.
        /// </summary>
        /// <param name="ownerType">The type for which to provide services.</param>
        public DefaultPropertyProvider(Type ownerType)
        {
            this.properties = ownerType.GetProperties();
        }

        /// <summary>
        /// Gets an array of <see cref="PropertyInfo"/> representing the properties
        /// of the element that should be persisted.
        /// </summary>
        /// <returns>An array of <see cref="PropertyInfo"/> representing the properties
        /// of the element that should be persisted.</returns>
        public PropertyInfo[] GetProperties()
        {
            return this.properties;
        }
    }
}

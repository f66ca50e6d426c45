using System;
using System.Windows.Controls;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Class which represents a default attached property provider.
    /// 
    /// <remarks>
    /// It provides the types of elements whose attached properties are persisted.
    /// </remarks>
    /// </summary>
    internal class DefaultAttachedPropertyProvider : IAttachedPropertyProvider, IPersistenceProvider
    {
        /// <summary>
        /// The default types of elements that provide
        /// attached properties that will be persisted.
        /// </summary>
        private readonly Type[] defaultTypes = new[] { typeof(Grid), typeof(Canvas) };

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultAttachedPropertyProvider"/> class.
        /// </summary>
        /// <param name="ownerType">The type for which to provide services.</param>
        public DefaultAttachedPropertyProvider(Type ownerType)
        {
        }

        /// <summary>
        /// Gets an array of types of elements that provide attached properties
        /// that must be persisted.
        /// </summary>
        /// <returns>An array of types of elements that provide attached properties.</returns>
        public Type[] GetAttachedPropertyTypeProviders()
        {
            return this.defaultTypes;
        }
    }
}

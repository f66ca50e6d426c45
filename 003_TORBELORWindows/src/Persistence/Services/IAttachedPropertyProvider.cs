using System;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Defines a provider that is persisting attached properties.
    /// </summary>
    public interface IAttachedPropertyProvider : IPersistenceProvider
    {
        /// <summary>
        /// Gets an array containing the type providers.
        /// </summary>
        /// <seealso cref="PropertyProvider"/>
        /// <seealso cref="ValueProvider"/>
        /// <seealso cref="CustomPropertyProvider"/>
        /// <returns>An array containing the type providers.</returns>
        Type[] GetAttachedPropertyTypeProviders();
    }
}

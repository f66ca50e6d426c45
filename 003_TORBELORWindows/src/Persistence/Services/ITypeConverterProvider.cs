using System;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Defines a provider that registers a custom type converter.
    /// </summary>
    public interface ITypeConverterProvider : IPersistenceProvider
    {
        /// <summary>
        /// Gets the type converter to register.
        /// </summary>
        /// <returns>The type converter to register.</returns>
        Type GetTypeConverterType();
    }
}

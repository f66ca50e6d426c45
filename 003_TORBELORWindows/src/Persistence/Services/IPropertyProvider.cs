using System.Reflection;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Defines a provider that is persisting ordinary properties.
    /// </summary>
    public interface IPropertyProvider : IPersistenceProvider
    {
        /// <summary>
        /// Gets an array containing the persisted properies.
        /// </summary>
        /// <returns>An array containing the persisted properies.</returns>
        PropertyInfo[] GetProperties();
    }
}

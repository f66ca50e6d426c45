namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Defines a service that registers, unregisters, and resolves persistence providers.
    /// </summary>
    public interface IPersistenceServiceProvider
    {
        /// <summary>
        /// Registers a persistence service.
        /// </summary>
        /// <param name="provider">The persistence service.</param>
        /// <typeparam name="T">A persistence service inheriting from <see cref="IPersistenceProvider"/>.</typeparam>
        void RegisterProvider<T>(T provider) where T : IPersistenceProvider;

        /// <summary>
        /// Resolves a persistence provider.
        /// </summary>
        /// <typeparam name="T">The registered provider should be of the same type as the type argument.</typeparam>
        /// <returns>The resolved persistence service or null.</returns>
        T ResolveProvider<T>() where T : IPersistenceProvider;

        /// <summary>
        /// Unregisters a persistence provider of a given type.
        /// </summary>
        /// <param name="persistenceProviderType">The type of the persistence provider.</param>
        /// <returns>A value indicating whether the provider was successfully unregistered.</returns>
        bool UnregisterPersistenceProvider(System.Type persistenceProviderType);
    }
}

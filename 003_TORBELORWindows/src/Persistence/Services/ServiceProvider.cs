using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Represents a persistence service provider that is used
    /// to register and receive persistence providers.
    /// </summary>
    public static class ServiceProvider
    {
        /// <summary>
        /// The services providers for all types.
        /// </summary>
        private static Dictionary<Type, object> providers = new Dictionary<Type, object>();

        /// <summary>
        /// Registers a persistence provider of the specified type 
        /// for the specified element type.
        /// 
        /// <remarks>
        /// The type of the element whose services should be
        /// obtained when registering/unregistering.
        /// </remarks>
        /// </summary>
        /// <param name="type">The type of the element whose services should be
        /// obtained when registering/unregistering.</param>
        /// <param name="provider">The provider that handles the services
        /// for the specified element.</param>
        public static void RegisterPersistenceProvider<T>(
            Type type,
            IPersistenceProvider provider)
            where T : IPersistenceProvider
        {
            IPersistenceServiceProvider serviceProvider = ResolveProvider(type);
            if (serviceProvider != null)
            {
                serviceProvider.RegisterProvider((T)(object)provider);
            }
        }

        /// <summary>
        /// Resolves the default persistence provider of the specified type
        /// and the specified owner type.
        /// </summary>
        /// <typeparam name="T">The type of the persistence provider.</typeparam>
        /// <param name="ownerType">The type of the element, whose services are resolved.</param>
        /// <returns>The persistence provider.</returns>
        public static T ResolvePersistenceProvider<T>(Type ownerType) where T : IPersistenceProvider
        {
            IPersistenceServiceProvider serviceProvider = ResolveProvider(ownerType);
            return serviceProvider != null ? serviceProvider.ResolveProvider<T>() : default(T);
        }

        /// <summary>
        /// Unregisters persistence provider parameters
        /// for the specified type.
        /// 
        /// <remarks>
        /// The type of the element whose services should be
        /// unregistered.
        /// </remarks>
        /// </summary>
        /// <param name="ownerType">The type of the element whose services should be
        /// unregistered.</param>
        public static bool UnregisterPersistenceProvider(Type ownerType)
        {
            if (providers.ContainsKey(ownerType))
            {
                providers.Remove(ownerType);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Unregisters persistence provider parameters
        /// of the specified provider type for the specified type.
        /// </summary>
        /// <typeparam name="T">The type of the provider to unregister.</typeparam>
        /// <param name="ownerType">The type of the element whose provider should be unregisterd.</param>
        public static bool UnregisterPersistenceProvider<T>(Type ownerType) where T : IPersistenceProvider
        {
            var serviceProvider = ResolveProvider(ownerType);
            if (serviceProvider != null)
            {
                serviceProvider.UnregisterPersistenceProvider(typeof(T));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves a <see cref="IPersistenceServiceProvider"/> for the type associated with
        /// typeOfService.
        /// </summary>
        /// <param name="typeOfService">A type whose persistence provider will be resolved.</param>
        private static IPersistenceServiceProvider ResolveProvider(Type typeOfService)
        {
            if (typeOfService == null)
            {
                return null;
            }

            if (!providers.ContainsKey(typeOfService))
            {
                RegisterServiceProvider(typeOfService, new DefaultServiceProvider() { OwnerType = typeOfService });
            }

            return providers[typeOfService] as IPersistenceServiceProvider;
        }

        /// <summary>
        /// Registers a service provider.
        /// </summary>
        private static void RegisterServiceProvider<T>(T provider) where T : IPersistenceServiceProvider
        {
            Type type = typeof(T);
            if (type == null || provider == null)
            {
                throw new ArgumentException("Type or provider cannot be null");
            }

            RegisterServiceProvider(type, provider);
        }

        /// <summary>
        /// Registers a service provider.
        /// </summary>
        private static void RegisterServiceProvider(Type type, object provider)
        {
            if (!providers.ContainsKey(type))
            {
                providers.Add(type, provider);
            }
            else
            {
                providers[type] = provider;
            }
        }
    }
}

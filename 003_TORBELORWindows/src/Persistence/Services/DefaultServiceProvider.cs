using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Class which provides the persistence service for a given type.
    /// </summary>
    internal class DefaultServiceProvider : IPersistenceServiceProvider
    {
        /// <summary>
        /// Provides the attached properties providing services.
        /// </summary>
        private DefaultAttachedPropertyProvider attachedPropertyProvider;

        /// <summary>
        /// Provides the properties providing services.
        /// </summary>
        private DefaultPropertyProvider propertyProvider;

        /// <summary>
        /// Provides the type converters providing services.
        /// </summary>
        private DefaultTypeConverterProvider typeConverterProvider;

        /// <summary>
        /// An object which implements forbidden property provider.
        /// </summary>
        private IPropertyValidatorProvider forbiddenPropProvider;

        /// <summary>
        /// Gets or sets the <see cref="IPropertyValidatorProvider"/>.
        /// </summary>
        /// <value>An object of type <see cref="IPropertyValidatorProvider"/>.</value>
        public IPropertyValidatorProvider ForbiddenPropertyProvider
        {
            get
            {
                if (this.forbiddenPropProvider == null)
                {
                    this.forbiddenPropProvider = new DefaultPropertyValidatorProvider();
                }

                return this.forbiddenPropProvider;
            }

            set
            {
                this.forbiddenPropProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets the provider of attached properties.
        /// </summary>
        /// <value>The provider of attached properties.</value>
        public DefaultAttachedPropertyProvider AttachedPropertyProvider
        {
            get
            {
                if (this.attachedPropertyProvider == null)
                {
                    this.attachedPropertyProvider = new DefaultAttachedPropertyProvider(OwnerType);
                }

                return this.attachedPropertyProvider;
            }

            set
            {
                this.attachedPropertyProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets the persistence property provider.
        /// </summary>
        /// <value>The property provider.</value>
        public DefaultPropertyProvider PropertyProvider
        {
            get
            {
                if (this.propertyProvider == null)
                {
                    this.propertyProvider = new DefaultPropertyProvider(OwnerType);
                }

                return this.propertyProvider;
            }

            set
            {
                this.propertyProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets the provider of type converters.
        /// </summary>
        /// <value>The provider of type converters.</value>
        public DefaultTypeConverterProvider TypeConverterProvider
        {
            get
            {
                if (this.typeConverterProvider == null)
                {
                    this.typeConverterProvider = new DefaultTypeConverterProvider(OwnerType);
                }

                return this.typeConverterProvider;
            }

            set
            {
                this.typeConverterProvider = value;
            }
        }

        /// <summary>
        /// Gets or sets a type for which the services will be resolved.
        /// </summary>
        /// <value>The owner type for which to resolve providers.</value>
        public Type OwnerType { get; set; }

        /// <summary>
        /// Gets the persistence provider coresponding to the specified type.
        /// 
        /// <remarks>
        /// An original provider can be overriden by registering a new provider.
        /// </remarks>
        /// </summary>
        /// <typeparam name="T">The type of the provider.</typeparam>
        /// <returns>A persistence provider of the specified type.</returns>
        public T ResolveProvider<T>() where T : IPersistenceProvider
        {
            Type type = typeof(T);
            if (!this.providers.ContainsKey(type))
            {
                if (type == typeof(IAttachedPropertyProvider))
                {
                    return (T)(object)this.AttachedPropertyProvider;
                }
                else if (type == typeof(IPropertyProvider))
                {
                    return (T)(object)this.PropertyProvider;
                }
                else if (type == typeof(ITypeConverterProvider))
                {
                    return (T)(object)this.TypeConverterProvider;
                }
                else if (type == typeof(IPropertyValidatorProvider))
                {
                    return (T)(object)this.ForbiddenPropertyProvider;
                }
                else if (type == typeof(IValueProvider))
                {
                    return default(T);
                }
                else if (type == typeof(ICustomPropertyProvider))
                {
                    return default(T);
                }
            }

            return this.providers.ContainsKey(type) ? (T)this.providers[type] : default(T);
        }

        /// <summary>
        /// Registers a new persistence provider.
        /// 
        /// <remarks>
        /// An original provider can be overriden by registering a new provider.
        /// </remarks>
        /// </summary>
        /// <param name="provider">The persistence provider used to register a new provider.</param>
        public void RegisterProvider<T>(T provider) where T : IPersistenceProvider
        {
            Type type = typeof(T);
            if (type == null || provider == null)
            {
                throw new ArgumentException("Type or provider cannot be null");
            }

            if (!this.providers.ContainsKey(type))
            {
                this.providers.Add(type, provider);
            }
            else
            {
                this.providers[type] = provider;
            }
        }

        /// <summary>
        /// Unregisters a persistence provider without restoring its original state if any.
        /// </summary>
        /// <param name="persistenceProviderType">The type of the provider to unregister.</param>
        /// <returns>Whether the operation was successful or not.</returns>
		public bool UnregisterPersistenceProvider(Type persistenceProviderType)
		{
			if (this.providers.ContainsKey(persistenceProviderType))
			{
				this.providers.Remove(persistenceProviderType);
				return true;
			}

			return false;
		}

        /// <summary>
        /// The providers for all types.
        /// </summary>
        private Dictionary<Type, object> providers = new Dictionary<Type, object>();
    }
}

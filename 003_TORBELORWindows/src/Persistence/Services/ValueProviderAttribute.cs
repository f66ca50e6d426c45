using System;
using System.Windows;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Represents an attribute used to set the value provider
    /// used for containers of certain <see cref="FrameworkElement"/>.
    /// </summary>
    [Obsolete("This attribute is obsolete. Use ServiceProvider.RegisterPersistenceProvider method instead.")]
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ValueProviderAttribute : Attribute
    {
        /// <summary>
        /// The value provider.
        /// </summary>
        private Type valueProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueProviderAttribute"/> class.
        /// </summary>
        /// <param name="valueProviderType">The type of the value provider.</param>
        public ValueProviderAttribute(Type valueProviderType)
        {
            this.valueProvider = valueProviderType;
        }

        /// <summary>
        /// Gets the type of the value provider.
        /// </summary>
        /// <value>An object of type <see cref="Type"/>.</value>
        public Type ValueProviderType
        {
            get { return this.valueProvider; }
        }
    }
}

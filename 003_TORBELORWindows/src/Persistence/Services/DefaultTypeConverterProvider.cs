using System;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Class which provides a type converter for a specific type.
    /// 
    /// <remarks>
    /// It provides itself - its type.
    /// </remarks>
    /// </summary>
    public class DefaultTypeConverterProvider : ITypeConverterProvider, IPersistenceProvider
    {
        /// <summary>
        /// The type converter that converts to the specified type and from it.
        /// </summary>
        private readonly Type typeConverter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultTypeConverterProvider"/> class.
        /// </summary>
        /// <param name="ownerType">The persisted type.</param>
        public DefaultTypeConverterProvider(Type ownerType)
        {
            this.typeConverter = ownerType;
        }

        /// <summary>
        /// Gets the type of custom type converters.
        /// </summary>
        /// <returns>The type of custom type converter.</returns>
        public Type GetTypeConverterType()
        {
            return this.typeConverter;
        }
    }
}

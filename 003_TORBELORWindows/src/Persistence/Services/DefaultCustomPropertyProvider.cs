using System.Linq;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Describes a custom property provider for a specific type.
    /// 
    /// <remarks>
    /// It gets all properties of the specified type.
    /// </remarks>
    /// </summary>
    /// <typeparam name="T">The type for which to provide custom logic.</typeparam>
    internal class DefaultCustomPropertyProvider<T> : ICustomPropertyProvider, IPersistenceProvider
    {
        /// <summary>
        /// Gets an array of <see cref="CustomPropertyInfo"/> objects representing the properties
        /// of the object that should be persisted.
        /// </summary>
        /// <returns>An array of <see cref="CustomPropertyInfo"/> objects representing the properties
        /// of the object that should be persisted.</returns>
        public virtual CustomPropertyInfo[] GetCustomProperties()
        {
            return typeof(T).GetProperties().Select(x => new CustomPropertyInfo(x.Name, x.PropertyType)).ToArray();
        }

        /// <summary>
        /// Provides a value that overrides the default property logic.
        /// </summary>
        /// <param name="customPropertyInfo">An object holding additional info on the property.</param>
        /// <param name="context">The owner object.</param>
        /// <returns>The value of the property persisted.</returns>
        public virtual object ProvideValue(CustomPropertyInfo customPropertyInfo, object context)
        {
            return typeof(T).GetProperty(customPropertyInfo.Name, customPropertyInfo.PropertyType).GetValue(context, null);
        }

        /// <summary>
        /// Initializes the object e.g. registers events if necessary.
        /// </summary>
        /// <param name="context">The object to be initialized.</param>
        public virtual void InitializeObject(object context)
        {
        }

        /// <summary>
        /// Restores the value without loading it into its owner e.g. if the property is real collection,
        /// the restored value will be the collection items.
        /// </summary>
        /// <param name="customPropertyInfo">The <see cref="CustomPropertyInfo"/> of the property.</param>
        /// <param name="context">The owner of the property.</param>
        /// <param name="value">The value of the property.</param>
        public virtual void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value)
        {
            typeof(T).GetProperty(customPropertyInfo.Name).SetValue(context, value, null);
        }

        /// <summary>
        /// Initializes the value of the property.
        /// </summary>
        /// <param name="customPropertyInfo">An object holding additional info on the property.</param>
        /// <param name="context">The owner object.</param>
        /// <returns>The initialized value.</returns>
        public virtual object InitializeValue(
            CustomPropertyInfo customPropertyInfo, 
            object context)
        {
            return null;
        }
    }
}

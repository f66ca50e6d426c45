namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Defines a provider that is persisting cusom properties.
    /// </summary>
    public interface ICustomPropertyProvider : IPersistenceProvider
    {
        /// <summary>
        /// Gets an array containing the persisted cusom properties.
        /// </summary>
        /// <returns>An array containing the persisted custom properties.</returns>
        CustomPropertyInfo[] GetCustomProperties();

        /// <summary>
        /// Provides a value saving/restoring process with a backup of the value.
        /// </summary>
        /// <param name="customPropertyInfo">The persisted custom propety.</param>
        /// <param name="context">The current context.</param>
        /// <returns>A backup of the initialized value.</returns>
        object ProvideValue(CustomPropertyInfo customPropertyInfo, object context);

        /// <summary>
        /// Initializes the current context in order for the service to provide values.
        /// </summary>
        /// <param name="context">The current context.</param>
        void InitializeObject(object context);

        /// <summary>
        /// Restores the value of the custom property.
        /// </summary>
        /// <param name="customPropertyInfo">The persisted custom propety.</param>
        /// <param name="context">The current context.</param>
        /// <param name="value">The initial value of the custom property.</param>
        void RestoreValue(CustomPropertyInfo customPropertyInfo, object context, object value);

        /// <summary>
        /// Initializes the value of the custom property.
        /// </summary>
        /// <param name="customPropertyInfo">The persisted custom propety.</param>
        /// <param name="context">The current context.</param>
        /// <returns>A backup of the initialized value.</returns>
        object InitializeValue(CustomPropertyInfo customPropertyInfo, object context);
    }
}

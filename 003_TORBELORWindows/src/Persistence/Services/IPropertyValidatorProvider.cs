namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Exposes an interface for validating persisted properties.
    /// </summary>    
    public interface IPropertyValidatorProvider : IPersistenceProvider
    {
        /// <summary>
        /// Validates a propety.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="propertyType">The type of the property.</param>
        /// <param name="context">The property holder.</param>
        /// <param name="value">The value of the property.</param>
        /// <returns>A value indicating whether this property is valie or not.</returns>
        bool IsValid(string propertyName, System.Type propertyType, object context, object value);
    }
}

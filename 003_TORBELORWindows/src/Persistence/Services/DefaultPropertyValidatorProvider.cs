using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Class which represents a forbidden property provider.
    /// </summary>
    internal class DefaultPropertyValidatorProvider : IPropertyValidatorProvider, IPersistenceProvider
    {
        /// <summary>
        /// Determines if the specified property should be persisted.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="propertyType">The property type.</param>
        /// <param name="context">Owner of the property.</param>
        /// <param name="value">The value of the property.</param>
        /// <returns>Whether the property is valid.</returns>
        public virtual bool IsValid(
            string propertyName,
            System.Type propertyType,
            object context,
            object value)
        {
            if ((context is FrameworkElement && propertyName == "Parent")
               || (context is FrameworkElement && propertyName == "Name"))
            {
                return true;
            }

            return (context != null
                    && propertyName == "Items"
                    && context is ItemsControl
                    && context.GetType().GetProperty("ItemsSource") != null
                    && context.GetType().GetProperty("ItemsSource").GetValue(context, null) != null);
        }
    }
}

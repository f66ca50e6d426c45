using System;

namespace TORBELOR.Windows.Persistence.Services
{
    /// <summary>
    /// Class which represents information about a property of an element.
    /// 
    /// <remarks>
    /// This information is used by persistence architecture.
    /// </remarks>
    /// </summary>
    public class CustomPropertyInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPropertyInfo"/> class.
        /// </summary>
        public CustomPropertyInfo()
        {
            this.AllowCreateInstance = true;
            this.TreatAsUI = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomPropertyInfo"/> class.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="propertyType">The type of the property.</param>
        public CustomPropertyInfo(string propertyName, Type propertyType)
        {
            this.AllowCreateInstance = true;
            this.TreatAsUI = true;
            this.Name = propertyName;
            this.PropertyType = propertyType;
        }

        /// <summary>
        /// Gets or sets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type of the property.
        /// </summary>
        /// <value>The type of the property.</value>
        public Type PropertyType { get; set; }

        /// <summary>
        /// Gets or sets whether this property's value can be persisted by new instance creation.
        /// </summary>
        /// <value>Whether this property's value can be persisted by new instance creation.</value>
        public bool AllowCreateInstance { get; set; }

        /// <summary>
        /// Gets or sets whether the property value should be persisted.
        /// </summary>
        /// <value>Whether the property value should be persisted.</value>
        public bool TreatAsUI { get; set; }
    }
}

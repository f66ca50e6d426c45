/*
 * Holds a name and type pair describing one property; both are fixed at construction and only
 * exposed read-only.
 */
using System;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// A named property with a type.
    /// </summary>
    public class DynamicProperty
    {
        #region Private Fields
        private string name;
        private Type type;
        #endregion

        #region Public Constructors
        public DynamicProperty(string name, Type type)
        {
            // Both checks run before any field is set, so Name and Type are never null afterwards,
            // which lets Signature hash them without guarding.
            if (name == null) throw new ArgumentNullException("name");
            if (type == null) throw new ArgumentNullException("type");
            this.name = name;
            this.type = type;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// Gets the type of the property.
        /// </summary>
        public Type Type
        {
            get { return this.type; }
        }
        #endregion
    }
}

/*
 * Describes a property whose value is the component itself. The name, the component type, the
 * property type and the attributes are all supplied by the caller. Reset support and the read-only
 * flag come only from the attributes.
 */
namespace TORBELOR.Windows.Data
{
    using System;
    using System.ComponentModel;

    internal class SimplePropertyDescriptor : PropertyDescriptor
    {
        private Type componentType;
        private Type propertyType;

        /// <summary>
        /// Uses an empty attribute array, so the descriptor has no default value and is not
        /// read-only.
        /// </summary>
        public SimplePropertyDescriptor(Type componentType, string name, Type propertyType) :
            this(componentType, name, propertyType, new Attribute[0])
        {
        }

        public SimplePropertyDescriptor(Type componentType, string name, Type propertyType, Attribute[] attributes) :
            base(name, attributes)
        {
            this.componentType = componentType;
            this.propertyType = propertyType;
        }

        /// <summary>
        /// Returns false when there is no DefaultValueAttribute. Otherwise it returns true when the
        /// default differs from the component itself. For example, a default of 0 and a component
        /// of 5 give true.
        /// </summary>
        public override bool CanResetValue(object component)
        {
            var defaultAttribute = (DefaultValueAttribute)this.Attributes[typeof(DefaultValueAttribute)];
            if (defaultAttribute == null)
            {
                return false;
            }

            return !defaultAttribute.Value.Equals(this.GetValue(component));
        }

        public override void ResetValue(object component)
        {
            var defaultAttribute = (DefaultValueAttribute)this.Attributes[typeof(DefaultValueAttribute)];
            if (defaultAttribute != null)
            {
                this.SetValue(component, defaultAttribute.Value);
            }
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override Type ComponentType
        {
            get { return this.componentType; }
        }

        /// <summary>
        /// Is true only when the attributes include ReadOnlyAttribute.Yes.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return this.Attributes.Contains(ReadOnlyAttribute.Yes); }
        }

        public override Type PropertyType
        {
            get { return this.propertyType; }
        }

        /// <summary>
        /// Returns its argument unchanged, so the component is treated as the property's value.
        /// </summary>
        public override object GetValue(object component)
        {
            return component;
        }

        public override void SetValue(object component, object value)
        {
            component = value;
            this.OnValueChanged(component, EventArgs.Empty);
        }
    }
}

/*
 * A read-only property descriptor with no name, whose value is the component itself. It lets a
 * list of scalar items, such as strings or ints, expose one bindable column of the item's own
 * type.
 */
using System;
using System.Runtime.Versioning;
using System.Text;
using System.ComponentModel;

namespace TORBELOR.Windows.Data {
    internal class FakePropertyDescriptor : PropertyDescriptor {
        readonly Type type;
        internal FakePropertyDescriptor(Type type)
            : base(SR.GetString("FakeProperty"), null) {
            this.type = type;
        }
        public override string Name { get { return string.Empty; } }
        public override Type ComponentType { get { return type; } }
        public override bool IsReadOnly { get { return true; } }
        public override Type PropertyType { get { return type; } }
        public override bool CanResetValue(object component) {
            return true;
        }

        /// <summary>
        /// Returns the item unchanged, so a column bound through this descriptor shows the item
        /// itself.
        /// </summary>
        public override object GetValue(object component) {
            return component;
        }

        public override void ResetValue(object component) {
            component = null;
        }

        public override void SetValue(object component, object value) {
            component = value;
        }

        public override bool ShouldSerializeValue(object component) {
            return true;
        }
    }
}

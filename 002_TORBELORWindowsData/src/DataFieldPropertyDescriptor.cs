/*
 * Presents one DataTable column as a property of DataRow components, so binding code can read and
 * write row fields by column name. Values go through the DataRow column indexer, and writes raise
 * ValueChanged. Type, read-only state and visibility all come from the column. Two descriptors are
 * equal when they wrap the same DataColumn instance, and the hash code follows that column.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Wraps a DataColumn into a PropertyDescriptor.
    /// </summary>
    internal sealed class DataFieldPropertyDescriptor : PropertyDescriptor
    {
        private DataColumn fieldDescriptor = null;

        /// <summary>
        /// The name is taken from ColumnName once, at construction; renaming the column later does
        /// not rename the descriptor.
        /// </summary>
        internal DataFieldPropertyDescriptor(DataColumn dataColumn) : base(dataColumn.ColumnName, null)
        {
            fieldDescriptor = dataColumn;
        }

        public override Type PropertyType
        {
            get { return fieldDescriptor.DataType; }
        }

        public override AttributeCollection Attributes
        {
            get
            {
                // PropertyType property has to be IList if the field is a relation
                // This implementation sets the ListBindable attribute to false on the field
                // property descriptor so that the datagridview control would not show the
                // field as a navigational node to its underlying list.

                if (typeof(IList).IsAssignableFrom(this.PropertyType))
                {
                    // A new attribute array and collection are built on every access, with
                    // ListBindable(false) placed in the last position.
                    Attribute[] filteredAttributes =
                        new Attribute[base.Attributes.Count + 1];
                    base.Attributes.CopyTo(filteredAttributes, 0);

                    filteredAttributes[filteredAttributes.Length - 1] =
                            new ListBindableAttribute(false);
                    return new AttributeCollection(filteredAttributes);
                }

                return base.Attributes;
            }
        }

        public override Type ComponentType
        {
            get { return typeof(DataRow); }
        }

        public override bool IsBrowsable
        {
            get
            {
                // Columns mapped as Hidden are never browsable, whatever the base attributes say.
                return (fieldDescriptor.ColumnMapping != MappingType.Hidden) && base.IsBrowsable;
            }
        }

        public override bool IsReadOnly
        {
            get { return fieldDescriptor.ReadOnly; }
        }

        internal DataColumn FieldDescriptor
        {
            get { return fieldDescriptor; }
        }

        /// <summary>
        /// Null, DBNull.Value and any INullable that reports IsNull, such as SqlInt32.Null, all
        /// count as null.
        /// </summary>
        public static bool IsObjectNull(object value)
        {
            return (value == null) || (value == DBNull.Value) || IsObjectSqlNull(value);
        }

        public static bool IsObjectSqlNull(object value)
        {
            INullable nullable = value as INullable;
            return nullable != null && nullable.IsNull;
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override bool Equals(object other)
        {
            DataFieldPropertyDescriptor descriptor = other as DataFieldPropertyDescriptor;
            return (descriptor != null) && descriptor.FieldDescriptor == this.FieldDescriptor;
        }

        public override int GetHashCode()
        {
            return this.FieldDescriptor.GetHashCode();
        }

        public override object GetValue(object component)
        {
            // The component must be a DataRow or the cast throws. A DBNull.Value cell is returned
            // unchanged rather than converted to null.
            return ((DataRow)component)[this.fieldDescriptor];
        }

        public override void ResetValue(object component)
        {
            // Resetting is never supported, which matches CanResetValue always returning false.
            throw new NotSupportedException();
        }

        public override void SetValue(object component, object value)
        {
            ((DataRow)component)[this.fieldDescriptor] = value;
            // ValueChanged is raised only after the row accepts the value, so a value the column
            // rejects throws before any listener is notified.
            this.OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue(object component)
        {
            // Serialization is not supported
            return false;
        }
    }
}

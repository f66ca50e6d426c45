/*
 * Presents a DataRelation as a list-valued property of DataRowView components, so bound controls
 * can reach the child rows of a parent row. Reading the property returns a DataView of the child
 * rows for that relation, and the property type is IBindingList. Two descriptors are equal when
 * they wrap the same relation instance.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace TORBELOR.Windows.Data
{
    internal sealed class DataRelationPropertyDescriptor : PropertyDescriptor
    {
        private DataRelation relation = null;

        /// <summary>
        /// The relation name becomes the property name.
        /// </summary>
        internal DataRelationPropertyDescriptor(DataRelation dataRelation)
            : base(dataRelation.RelationName, null)
        {
            relation = dataRelation;
        }

        public override Type ComponentType
        {
            get
            {
                return typeof(DataRowView);
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override Type PropertyType
        {
            get
            {
                return typeof(IBindingList);
            }
        }

        internal DataRelation Relation
        {
            get
            {
                return relation;
            }
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override bool Equals(object other)
        {
            DataRelationPropertyDescriptor otherDescriptor = other as DataRelationPropertyDescriptor;
            return (otherDescriptor != null) && (otherDescriptor.Relation == this.Relation);
        }

        public override int GetHashCode()
        {
            return this.Relation.GetHashCode();
        }

        public override object GetValue(object component)
        {
            // Each read creates a new child DataView, so two reads of the same row return
            // different view objects over the same child rows.
            return ((DataRowView)component).CreateChildView(relation);
        }

        public override void ResetValue(object component)
        {
        }

        public override void SetValue(object component, object value)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}

/*
 * Relation that derives data from key fields. For a context item, it reads the values named by the
 * ParentFieldDescriptorName of each pair in FieldNames. It passes them to a HierarchyFilter
 * created for the parent items' element type, together with the parent source collection, property
 * descriptors and FieldNames. It then returns the filter's FilteredCollection.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections;

namespace TORBELOR.Windows.Data
{
    public class TableRelation : RelationBase
    {
        private IHierarchyFilter hierarchyFilter;

        public FieldDescriptorNamePairCollection FieldNames
        {
            get { return this.fieldNames; }
        }

        public override object GetDataSource( object context, DataItemCollection parentItems )
        {
            return this.GetChildData( context, parentItems );
        }

        private IEnumerable GetChildData( object context, DataItemCollection parentItems )
        {
            // Without an element type no typed filter can be created, so the result is empty.
            if( parentItems.ElementType == null )
                return Enumerable.Empty<object>();

            // A new filter replaces the previous one on every call.
            this.hierarchyFilter = GenericActivator<IHierarchyFilter>.CreateInstance( typeof( HierarchyFilter<> ), parentItems.ElementType );

			var parentKeyValues = new List<object>();

			foreach( var item in this.FieldNames )
			{
				// With a null context no key values are collected, and the filter receives an
				// empty list.
				if( context != null )
					parentKeyValues.Add( ObjectDataBinder.GetValue( context, item.ParentFieldDescriptorName ) );
			}

			// Only item property descriptors that are PropertyDescriptor instances are passed to
			// the filter.
			var properties = new PropertyDescriptorCollection( parentItems.ItemProperties.Select( i => i.Descriptor ).OfType<PropertyDescriptor>().ToArray() );
			this.hierarchyFilter.Initialize( (IEnumerable)parentItems.SourceCollection, properties, parentKeyValues, this.FieldNames );
			return this.hierarchyFilter.FilteredCollection();
        }

        private FieldDescriptorNamePairCollection fieldNames = new FieldDescriptorNamePairCollection();
    }
}

/*
 * Holds select descriptors and also yields the type of the projected result. Unless a type is
 * assigned explicitly, every collection change builds a dynamic class through ClassFactory. That
 * class has one property per descriptor, using the descriptor's projected name and type.
 * PropertyChanged for ProjectedType is raised only when the resulting type differs.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace TORBELOR.Windows.Data
{
    public class SelectDescriptorCollection : ObservableItemCollection<ISelectDescriptor>
    {
        private Type projectedType;
        private bool isUsingDynamicType = true;

        public Type ProjectedType
        {
            get { return this.projectedType; }
            set
            {
                // A non-null type pins the projection and stops rebuilding; assigning null
                // switches back to dynamic mode and rebuilds at once.
                if( value != null )
                {
                    this.isUsingDynamicType = false;
                    SetProjectedType( value );
                }
                else
                {
                    this.isUsingDynamicType = true;
                    InvalidateDynamicProjectedType();
                }
            }
        }

        private void SetProjectedType( Type value )
        {
            if( this.projectedType != value )
            {
                this.projectedType = value;
                OnPropertyChanged( new PropertyChangedEventArgs( "ProjectedType" ) );
            }
        }

        private IEnumerable<DynamicProperty> ProjectedProperties
        {
            get
            {
                return this.Select( d => new DynamicProperty( d.ProjectedMemberName, d.ProjectedMemberType ) );
            }
        }


        protected override void OnCollectionChanged( NotifyCollectionChangedEventArgs e )
        {
            // The type is rebuilt before the base raises CollectionChanged, so handlers already
            // see the new ProjectedType. Edits to a descriptor's own properties do not pass
            // through here.
            if( this.isUsingDynamicType )
            {
                this.InvalidateDynamicProjectedType();
            }

            base.OnCollectionChanged( e );
        }

        private void InvalidateDynamicProjectedType()
        {
            var type = CreateDynamicType();
            SetProjectedType( type );
        }

        private Type CreateDynamicType()
        {
            return ClassFactory.Instance.GetDynamicClass( this.ProjectedProperties );
        }
    }
}

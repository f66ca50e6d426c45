/*
 * Describes one level of a hierarchical table: its relation, owner, data source and a lazily
 * created collection of child definitions. That collection is the XAML content property. Relation
 * and Owner raise PropertyChanged only when the value changes, while DataSource is stored without
 * notification. CopyPropertiesFrom copies Relation and Owner, then calls
 * CopyChildTableDefinitionsFrom, which does nothing unless overridden.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Markup;

namespace TORBELOR.Windows.Data
{
	[ContentProperty( "ChildTableDefinitions" )]
	public abstract class TableDefinition : DependencyObject, INotifyPropertyChanged
	{
        protected abstract TableDefinition CreateChildTableDefinition();

		protected TableDefinition()
		{
		}

		public virtual void CopyPropertiesFrom( TableDefinition source )
		{
			this.Relation = source.Relation;
			this.Owner = source.Owner;

			this.CopyChildTableDefinitionsFrom( source );
		}

		public virtual void CopyChildTableDefinitionsFrom( TableDefinition source )
		{
		}


        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion


		private DependencyObject owner;

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if( dataSource != value )
                {
                    dataSource = value;
                }
            }
        }

		public IRelation Relation
		{
			get { return this.relation; }
			set
			{
				if( value != this.relation )
				{
					this.relation = value;
					this.NotifyPropertyChanged( "Relation" );
				}
			}
		}

		public TableDefinitionCollection ChildTableDefinitions
		{
			get
			{
				// Created on first access with this definition as owner, so children added later
				// receive this definition's Owner.
				if( this.tableDefinitionCollection == null )
					this.tableDefinitionCollection = new TableDefinitionCollection( this );

				return this.tableDefinitionCollection;
			}
		}

		internal DependencyObject Owner
		{
			get { return this.owner; }
			set
			{
				// Assigning the same owner again raises no notification.
				if( this.owner == value )
					return;

				this.owner = value;
				this.NotifyPropertyChanged( "Owner" );
			}
		}

		private void NotifyPropertyChanged( string property )
		{
			if( this.PropertyChanged != null )
				this.PropertyChanged( this, new PropertyChangedEventArgs( property ) );
		}

        private object dataSource;
        private IRelation relation;
		private TableDefinitionCollection tableDefinitionCollection;
	}
}

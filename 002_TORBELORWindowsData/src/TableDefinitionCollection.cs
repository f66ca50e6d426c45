/*
 * Child table definition collection that copies its owning definition's Owner onto items as they
 * are added or replaced.
 */
using System;
using System.Collections.Specialized;

namespace TORBELOR.Windows.Data
{
	public class TableDefinitionCollection : RadObservableCollection<TableDefinition>
	{
		public TableDefinitionCollection()
		{
		}

		public TableDefinitionCollection( TableDefinition owner )
		{
			this.owner = owner;
		}


		protected override void OnCollectionChanged( NotifyCollectionChangedEventArgs e )
		{
			base.OnCollectionChanged( e );

			// A collection created without an owner passes changes through untouched.
			if( this.owner == null )
				return;

			if( e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Replace )
			{
				foreach( TableDefinition descriptor in e.NewItems )
				{
					if( descriptor != null )
						descriptor.Owner = this.owner.Owner;
				}
			}
		}

		private TableDefinition owner;
	}
}

/*
 * Event data for a tree view drag. The getter returns the collection passed to the constructor
 * itself, not a copy, so a handler that changes it changes the sender's list.
 */
using System.Collections.ObjectModel;
using System.Windows;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
	[ScriptableType]
	public class RadTreeViewDragEventArgs : RadRoutedEventArgs
	{
		private Collection<object> draggedItems;

		[ScriptableMember]
		public Collection<object> DraggedItems
		{
			get
			{
				return this.draggedItems;
			}
		}

        public RadTreeViewDragEventArgs(Collection<object> draggedItems, RoutedEvent routedEvent, object source)
			: base(routedEvent, source)
		{
			this.draggedItems = draggedItems;
		}
	}
}

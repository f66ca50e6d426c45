/*
 * Event data for the end of a tree view drag. To the dragged items it adds whether the drag was
 * cancelled, the item it was dropped on, and the drop position relative to that item.
 */
using System.Collections.ObjectModel;
using System.Windows;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
	[ScriptableType]
	public class RadTreeViewDragEndedEventArgs : RadTreeViewDragEventArgs
	{
		private RadTreeViewItem targetDropItem;
		private DropPosition dropPosition;
		private bool isCanceled;

		[ScriptableMember]
		public RadTreeViewItem TargetDropItem
		{
			get
			{
				return this.targetDropItem;
			}
		}

		[ScriptableMember]
		public DropPosition DropPosition
		{
			get
			{
				return this.dropPosition;
			}
		}

		[ScriptableMember]
		public bool IsCanceled
		{
			get
			{
				return this.isCanceled;
			}
		}

		public RadTreeViewDragEndedEventArgs(bool isCanceled, Collection<object> draggedItems, RadTreeViewItem targetDropItem, RoutedEvent routedEvent, object source) : base(draggedItems, routedEvent, source)
		{
			this.isCanceled = isCanceled;
			// Inside is used when there is no target item; otherwise the item's DropPosition is
			// copied once here, so later changes on the item don't show in these arguments.
			this.dropPosition = DropPosition.Inside;
			if(targetDropItem != null)
			{
				this.dropPosition = targetDropItem.DropPosition;
			}
			this.targetDropItem = targetDropItem;
		}
	}
}

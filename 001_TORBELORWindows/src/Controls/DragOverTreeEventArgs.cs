/*
 * Event data raised while a drag passes over a tree view. It reports the target tree and item, the
 * drop position, whether a drop is possible, the payload and any platform drag arguments, and
 * handlers can cancel the drag or replace the payload.
 */
using System.Collections;
using System.Windows;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
	[ScriptableType]
	public class DragOverTreeEventArgs : RadRoutedEventArgs
	{
		[ScriptableMember]
		public bool IsCanceled { get; set; }

		[ScriptableMember]
		public bool IsDropPossible { get; private set; }

		[ScriptableMember]
		public object Payload { get; private set; }

		/// <summary>
		/// A typed view of Payload: reading gives null when the payload is not enumerable, and
		/// assigning replaces Payload itself, so handlers can swap what is dropped.
		/// </summary>
		public IEnumerable NewPayload
		{
			get
			{
				return this.Payload as IEnumerable;
			}
			set
			{
				this.Payload = value;
			}
		}

		[ScriptableMember]
		public RadTreeViewItem TargetDropItem { get; private set; }

		[ScriptableMember]
		public DropPosition DropPosition { get; private set; }

		[ScriptableMember]
		public RadTreeView TargetDropTree { get; private set; }

		[ScriptableMember]
		public DragEventArgs ExternalDragEventArgs { get; private set; }

		public DragOverTreeEventArgs(bool isCanceled, bool isDropPossible, object payload, RadTreeViewItem targetDropItem, RadTreeView targetDropTree,
            DragEventArgs externalDragEventArgs, RoutedEvent routedEvent, object source)
			: base(routedEvent, source)
		{
			this.IsCanceled = isCanceled;
			this.IsDropPossible = isDropPossible;
			this.Payload = payload;
			this.TargetDropItem = targetDropItem;
			this.TargetDropTree = targetDropTree;
			this.ExternalDragEventArgs = externalDragEventArgs;
			// With no target item, DropPosition keeps its default enum value.
			if (targetDropItem == null)
			{
				return;
			}
			this.DropPosition = targetDropItem.DropPosition;
		}
	}
}

/*
 * Event data for a finished edit of a tree item, holding the old and new values; the constructor
 * takes the new value first.
 */
using System.Windows;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
	[ScriptableType]
	public class RadTreeViewItemEditedEventArgs : RadRoutedEventArgs
	{
		private object oldValue;
		private object newValue;

		[ScriptableMember]
		public object OldValue
		{
			get
			{
				return this.oldValue;
			}
		}

		[ScriptableMember]
		public object NewValue
		{
			get
			{
				return this.newValue;
			}
		}

        public RadTreeViewItemEditedEventArgs(object newValue, object oldValue, RoutedEvent routedEvent, object source)
			: base(routedEvent, source)
		{
			this.oldValue = oldValue;
			this.newValue = newValue;
		}
	}
}

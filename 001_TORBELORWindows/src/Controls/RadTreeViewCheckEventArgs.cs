/*
 * Event data for a tree view check-state change that records whether a user action started it;
 * only this assembly can set that flag.
 */
using System.Windows;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
	public class RadTreeViewCheckEventArgs : RadRoutedEventArgs
	{
		public bool IsUserInitiated { get; internal set; }

        internal RadTreeViewCheckEventArgs(RoutedEvent routedEvent, object source)
			: base(routedEvent, source)
		{
		}
	}
}

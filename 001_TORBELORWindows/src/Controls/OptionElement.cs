/*
 * Base for the toggle that shows a tree item's option state. It hides or shows that toggle and
 * ignores a null one, and it leaves two jobs to subclasses: drawing a state and spreading it
 * through the tree.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
	internal abstract class OptionElement
	{
		internal OptionElement()
		{
		}

		public virtual void Hide(ToggleButton toggleElement)
		{
			if (toggleElement == null)
			{
				return;
			}
			toggleElement.Visibility = Visibility.Collapsed;
		}

		public virtual void Show(ToggleButton toggleElement)
		{
			if (toggleElement == null)
			{
				return;
			}
			toggleElement.Visibility = Visibility.Visible;
		}

		public abstract void PropagateItemState(RadTreeViewItem item);

		public abstract void Render(ToggleButton toggleElement, ToggleState state);

		/// <summary>
		/// Only forwards to Render; the argument order is the reverse of Render's.
		/// </summary>
		protected virtual void SetCheckState(ToggleState state, ToggleButton toggleElement)
		{
			this.Render(toggleElement, state);
		}
	}
}

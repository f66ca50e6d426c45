/*
 * Automation peer for a RadDropDownButton that adds the ExpandCollapse pattern to the button peer,
 * mapping expand, collapse and invoke onto the owner's IsOpen flag. It puts the drop-down
 * content's own peer at the front of its children so clients can reach the popup content. Item
 * status is widened with open state, sizing and placement fields, and name and automation id fall
 * back as in the button peer.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Buttons
{
	[Obsolete("This class will be removed. Use TORBELOR.Windows.Automation.Peers.RadDropDownButtonAutomationPeer instead")]
	public class RadDropDownButtonAutomationPeer : RadButtonAutomationPeer, IExpandCollapseProvider
	{
		RadDropDownButton buttonOwner;

		public RadDropDownButtonAutomationPeer(RadDropDownButton owner)
			: base(owner)
		{
			this.buttonOwner = owner;
		}

		#region IExpandCollapseProvider

		public ExpandCollapseState ExpandCollapseState
		{
			get
			{
				// A missing owner reports Collapsed, so Expanded is reported only while IsOpen is
				// true.
				if (this.buttonOwner == null || !this.buttonOwner.IsOpen)
				{
					return ExpandCollapseState.Collapsed;
				}

				return ExpandCollapseState.Expanded;
			}
		}
		#endregion

		#region AutomationPeer
		public override object GetPattern(PatternInterface patternInterface)
		{
			// Only ExpandCollapse is answered here; every other pattern, Invoke included, goes to
			// the base peer.
			if (patternInterface == PatternInterface.ExpandCollapse)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		/// <summary>
		/// Flips IsOpen, so successive calls alternately open and close the drop-down; it does
		/// nothing without an owner.
		/// </summary>
		public void Invoke()
		{
			if (this.buttonOwner != null)
			{
				this.buttonOwner.IsOpen = !this.buttonOwner.IsOpen;
			}
		}

		public void Collapse()
		{
			if (this.buttonOwner != null)
			{
				this.buttonOwner.IsOpen = false;
			}
		}

		public void Expand()
		{
			if (this.buttonOwner != null)
			{
				this.buttonOwner.IsOpen = true;
			}
		}

		protected override string GetClassNameCore()
		{
			return "RadDropDownButton";
		}

		protected override List<AutomationPeer> GetChildrenCore()
		{
			// The base children are kept. The drop-down content's peer is inserted at index 0 only
			// when the content is a UIElement that yields a peer, and a list is created if the
			// base returned null. Content that is not a UIElement, such as a plain string, leaves
			// the children unchanged.
			var children = base.GetChildrenCore();
			if (this.buttonOwner != null)
			{
				UIElement uiElement = this.buttonOwner.DropDownContent as UIElement;
				if (uiElement == null)
				{
					return children;
				}

				AutomationPeer ownerPeer = UIElementAutomationPeer.CreatePeerForElement(uiElement);
				if (ownerPeer == null)
				{
					return children;
				}

				if (children == null)
				{
					children = new List<AutomationPeer>();
				}

				children.Insert(0, ownerPeer);
			}

			return children;
		}

		#region Access Properties

		protected override string GetAutomationIdCore()
		{
			string automationId = base.GetAutomationIdCore();
			if (!string.IsNullOrEmpty(automationId))
			{
				return automationId;
			}

			if (this.buttonOwner != null)
			{
				RoutedCommand command = this.buttonOwner.Command as RoutedCommand;
				if (command != null && !string.IsNullOrEmpty(command.Name))
				{
					return command.Name;
				}
			}

			return string.Empty;
		}

		protected override string GetNameCore()
		{
			string name = base.GetNameCore();
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}

			if (this.buttonOwner != null &&
				!string.IsNullOrEmpty(this.buttonOwner.Name))
			{
				return this.buttonOwner.Name;
			}

			return string.Empty;
		}

		protected override string GetHelpTextCore()
		{
			return "RadDropDownButton";
		}

		protected override string GetItemStatusCore()
		{
			if (this.buttonOwner != null)
			{
				// Nine '!#'-terminated fields are written in fixed order (IsOpen, KeepOpen,
				// Content, DropDownContent, DropDownWidth, DropDownHeight, DropDownButtonPosition,
				// DropDownPlacement, IsBackgroundVisible), followed by the base control status.
				// Reordering shifts every field's position in the string; e.g. a closed button's
				// status starts "False!#".
				System.Text.StringBuilder status = new System.Text.StringBuilder();
				status.Append(string.Format("{0}!#",
					this.buttonOwner.IsOpen.ToString()));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.KeepOpen.ToString()));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.Content != null ? this.buttonOwner.Content.ToString() : string.Empty));

				status.Append(string.Format("{0}!#",
			  this.buttonOwner.DropDownContent != null ? this.buttonOwner.DropDownContent.ToString() : string.Empty));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.DropDownWidth.ToString()));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.DropDownHeight.ToString()));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.DropDownButtonPosition.ToString()));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.DropDownPlacement.ToString()));

				status.Append(string.Format("{0}!#",
					this.buttonOwner.IsBackgroundVisible.ToString()));

				status.Append(this.buttonOwner.GetBaseControlItemStatus());

				return status.ToString();
			}

			return string.Empty;
		}

		#endregion
		#endregion
	}
}

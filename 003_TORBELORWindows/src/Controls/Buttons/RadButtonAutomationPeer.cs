/*
 * Automation peer that exposes a RadButton to UI Automation clients. It answers the Invoke pattern
 * itself by calling the button's internal click, and reports a fixed class name, help text and
 * Button control type. When automation id and name are empty, it fills them from the command name
 * or the element name. Item status packs the button's state into one '!#'-delimited string.
 */
using System;
using System.Windows.Automation.Peers;
using System.Text;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Buttons
{
	[Obsolete("This class will be removed. Use TORBELOR.Windows.Automation.Peers.RadButtonAutomationPeer instead")]
	public class RadButtonAutomationPeer : ButtonAutomationPeer
	{
		/// <summary>
		/// Typed reference to the owner so the getters can read RadButton members directly; every
		/// read below is guarded by a null check.
		/// </summary>
		RadButton buttonOwner;

		public RadButtonAutomationPeer(RadButton owner)
			: base((System.Windows.Controls.Button)owner)
		{
			this.buttonOwner = owner;
		}

		#region AutomationPeer
		public void Invoke()
		{
			((RadButton)this.Owner).OnClickInternal();
		}

		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Invoke)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		protected override string GetClassNameCore()
		{
			return "RadButton";
		}

		#region Access Properties

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Button;
		}

		protected override string GetAutomationIdCore()
		{
			// An explicitly set AutomationId wins. Otherwise the Name of a bound RoutedCommand is
			// used, and any other command, or an unnamed one, yields an empty string.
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
			return "RadButton";
		}

		protected override string GetItemStatusCore()
		{
			if (this.buttonOwner != null)
			{
				// Each field ends with '!#' and the base control status follows; e.g. Content "OK"
				// with a visible background gives "OK!#True!#" plus that status.
				StringBuilder status = new StringBuilder();
				status.Append(string.Format("{0}!#",
					this.buttonOwner.Content != null ? this.buttonOwner.Content.ToString() : string.Empty));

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

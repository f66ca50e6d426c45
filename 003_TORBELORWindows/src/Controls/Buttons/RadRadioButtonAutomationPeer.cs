/*
 * Automation peer for a RadRadioButton that exposes the Toggle pattern. Toggling goes through the
 * button's internal toggle method, and the reported state is derived from its nullable IsChecked.
 * It reports a Button control type with a fixed class name and help text, and takes an empty
 * automation id or name from a RoutedCommand name or the element name. Content, background,
 * checked state and group name are packed into a '!#'-delimited item status.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Buttons
{
	[Obsolete("This class will be removed. Use TORBELOR.Windows.Automation.Peers.RadRadioButtonAutomationPeer instead")]
	public class RadRadioButtonAutomationPeer : RadioButtonAutomationPeer,
		IToggleProvider
	{
		RadRadioButton buttonOwner;

		public RadRadioButtonAutomationPeer(RadRadioButton owner)
			: base((System.Windows.Controls.RadioButton)owner)
		{
			this.buttonOwner = owner;
		}

		#region IToggleProvider
		public ToggleState ToggleState
		{
			get { return ConvertToToggleState(((RadRadioButton)this.Owner).IsChecked); }
		}
		#endregion

		#region AutomationPeer
		public void Toggle()
		{
			((RadRadioButton)this.Owner).OnToggleInternal();
		}

		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Toggle)
			{
				return this;
			}

			return base.GetPattern(patternInterface);
		}

		protected override string GetClassNameCore()
		{
			return "RadRadioButton";
		}

		#region Access Properties

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Button;
		}

		protected override string GetAutomationIdCore()
		{
			// An explicit AutomationId is preferred; only a RoutedCommand that has a name supplies
			// the fallback.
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
			return "RadRadioButton";
		}

		protected override string GetItemStatusCore()
		{
			if (this.buttonOwner != null)
			{
				StringBuilder status = new StringBuilder();
				status.Append(string.Format("{0}!#", 
					this.buttonOwner.Content != null ? this.buttonOwner.Content.ToString() : string.Empty));

				status.Append(string.Format("{0}!#", 
					this.buttonOwner.IsBackgroundVisible.ToString()));

				// A null IsChecked and a null GroupName both become empty fields rather than being
				// dropped, so the field positions stay fixed; e.g. unchecked in group "A" gives
				// "False!#A!#" before the base status.
				status.Append(string.Format("{0}!#", 
					!this.buttonOwner.IsChecked.HasValue ? string.Empty : this.buttonOwner.IsChecked.ToString()));

				status.Append(string.Format("{0}!#", 
					this.buttonOwner.GroupName == null ? string.Empty : this.buttonOwner.GroupName.ToString()));

				status.Append(this.buttonOwner.GetBaseControlItemStatus());

				return status.ToString();
			}

			return string.Empty;
		}

		#endregion
		#endregion

		#region Helpers
		/// <summary>
		/// Maps null to Indeterminate, true to On and false to Off; the GetValueOrDefault result is
		/// used only after HasValue is confirmed.
		/// </summary>
		private static ToggleState ConvertToToggleState(bool? value)
		{
			bool isChecked = value.GetValueOrDefault();

			if (value.HasValue)
			{
				return isChecked ? ToggleState.On : ToggleState.Off;
			}

			return ToggleState.Indeterminate;
		}
		#endregion
	}
}

using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using System;

namespace TORBELOR.Windows.Controls.Buttons
{
    /// <summary>
    /// Exposes RadToggleButtonAutomationPeer types to UI Automation.
    /// </summary>
    [Obsolete("This class will be removed. Use TORBELOR.Windows.Automation.Peers.RadToggleButtonAutomationPeer instead")]
    public class RadToggleButtonAutomationPeer : ToggleButtonAutomationPeer
    {
        private RadToggleButton buttonOwner;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadToggleButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner element of the peer.</param>
        public RadToggleButtonAutomationPeer(RadToggleButton owner) : base(owner)
        {
            this.buttonOwner = owner;
        }

        /// <summary>
        /// Gets a value that indicates the state of the <see cref="RadToggleButton"/>.
        /// </summary>
        public ToggleState ToggleState
        {
            get
            {
                return ConvertToToggleState(((RadToggleButton)Owner).IsChecked);
            }
        }

        /// <summary>
        /// Cycles through the toggle states of a control.
        /// </summary>
        public void Toggle()
        {
            ((RadToggleButton)Owner).OnToggleInternal();
        }

        /// <summary>
        /// Gets the control pattern for the <see cref="RadToggleButton"/>.
        /// </summary>
        /// <param name="patternInterface">A value from the <see cref="PatternInterface"/> enumeration.</param>
        /// <returns>Returns an object that supports the control pattern
        /// if the specified pattern interface is implemented; otherwise, null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Gets the name of the class for the associated RadToggleButton.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return "RadToggleButton";
        }

        /// <summary>
        /// Gets the RadToggleButton type for the associated RadToggleButton.
        /// </summary>
        /// <returns>The <see cref="AutomationControlType.Button"/> value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        /// <summary>
        /// Gets the AutomationId for this FrameworkElement.
        /// </summary>
        /// <returns>A string containing the AutomationId for this FrameworkElement.</returns>
        protected override string GetAutomationIdCore()
        {
            string id = base.GetAutomationIdCore();
            if (!string.IsNullOrEmpty(id))
            {
                return id;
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

        /// <summary>
        /// Gets the text label of the associated <see cref="RadToggleButton"/>.
        /// </summary>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }

            if (this.buttonOwner != null && !string.IsNullOrEmpty(this.buttonOwner.Name))
            {
                return this.buttonOwner.Name;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the string that describes the functionality of the RadToggleButton..
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "RadToggleButton";
        }

        /// <summary>
        /// Gets a string that communicates the visual status of the <see cref="RadToggleButton"/>.
        /// </summary>
        /// <returns>The string that contains the state of the <see cref="RadToggleButton"/>.</returns>
        protected override string GetItemStatusCore()
        {
            if (this.buttonOwner != null)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(string.Format("{0}!#", (this.buttonOwner.Content != null) ? this.buttonOwner.Content.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", this.buttonOwner.IsBackgroundVisible.ToString()));
                builder.Append(string.Format("{0}!#", (!this.buttonOwner.IsChecked.HasValue) ? string.Empty : this.buttonOwner.IsChecked.ToString()));
                builder.Append(AutomationExtensions.GetBaseControlItemStatus(this.buttonOwner));
                return builder.ToString();
            }

            return string.Empty;
        }

        /// -------------------------------------- Helpers --------------------------------------

        private static ToggleState ConvertToToggleState(bool? value)
        {
            bool newValue = value.GetValueOrDefault();

            if (!value.HasValue)
            {
                return ToggleState.Indeterminate;
            }

            if (newValue == false)
            {
                return ToggleState.Off;
            }
            else
            {
                return ToggleState.On;
            }
        }
    }
}

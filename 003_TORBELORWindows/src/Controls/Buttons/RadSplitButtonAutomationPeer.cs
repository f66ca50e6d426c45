using System.Text;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Input;

using System.Collections.Generic;
using System;

namespace TORBELOR.Windows.Controls.Buttons
{
    /// <summary>
    /// Exposes RadSplitButtonAutomationPeer types to UI Automation.
    /// </summary>
    [Obsolete("This class will be removed. Use TORBELOR.Windows.Automation.Peers.RadSplitButtonAutomationPeer instead")]
    public class RadSplitButtonAutomationPeer : FrameworkElementAutomationPeer, IInvokeProvider, IExpandCollapseProvider
    {
        private RadSplitButton buttonOwner;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadSplitButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner element of the peer.</param>
        public RadSplitButtonAutomationPeer(RadSplitButton owner) : base(owner)
        {
            this.buttonOwner = owner;
        }

        /// <summary>
        ///  Gets a value that indicates the state, expanded or collapsed,
        ///  of a control.
        /// </summary>
        public ExpandCollapseState ExpandCollapseState
        {
            get
            {
                return ConvertToExpandCollapseState(((RadSplitButton)Owner).IsOpen);
            }
        }

        /// <summary>
        /// Sends a request to activate a control and initiate its single, unambiguous action.
        /// </summary>
        public void Invoke()
        {
            this.buttonOwner.OnClickInternal();
        }

        /// <summary>
        /// Hides all nodes, controls, or content that are descendants of the control. 
        /// </summary>
        public void Collapse()
        {
            this.buttonOwner.IsOpen = false;
        }

        /// <summary>
        /// Displays all child nodes, controls, or content of the control.
        /// </summary>
        public void Expand()
        {
            this.buttonOwner.IsOpen = true;
        }

        /// <summary>
        /// Gets the control pattern for the <see cref="RadSplitButtonAutomationPeer"/>.
        /// </summary>
        /// <param name="patternInterface">A value from the <see cref="PatternInterface"/> enumeration.</param>
        /// <returns>Returns an object that supports the control pattern
        /// if the specified pattern interface is implemented; otherwise, null.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.ExpandCollapse || patternInterface == PatternInterface.Invoke)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Gets the name of the class for the associated RadSplitButton.
        /// </summary>
        /// <returns>A string containing the class name.</returns>
        protected override string GetClassNameCore()
        {
            return "RadSplitButton";
        }

        /// <summary>
        /// Gets the RadSplitButton type for the associated RadSplitButton.
        /// </summary>
        /// <returns>The <see cref="AutomationControlType.Custom"/> value.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the child peers of the associated RadSplitButton.
        /// </summary>
        /// <returns>The collection of child elements.</returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // child elements of the split button:
            // 1. the drop down content
            List<AutomationPeer> children = base.GetChildrenCore();

            if (this.buttonOwner != null)
            {
                UIElement dropDownContent = this.buttonOwner.DropDownContent as UIElement;
                if (dropDownContent == null)
                {
                    return children;
                }

                AutomationPeer dropDownContentPeer = UIElementAutomationPeer.CreatePeerForElement(dropDownContent);
                if (dropDownContentPeer == null)
                {
                    return children;
                }

                if (children == null)
                {
                    children = new List<AutomationPeer>();
                }

                children.Insert(0, dropDownContentPeer);
            }

            return children;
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
        /// Gets the text label of the associated <see cref="RadSplitButton"/>.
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
        /// Gets the string that describes the functionality of the RadSplitButton..
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return "RadSplitButton";
        }

        /// <summary>
        /// Gets a string that communicates the visual status of the <see cref="RadSplitButton"/>.
        /// </summary>
        /// <returns>The string that contains the state of the <see cref="RadSplitButton"/>.</returns>
        protected override string GetItemStatusCore()
        {
            if (this.buttonOwner != null)
            {
                StringBuilder builder = new StringBuilder();
                builder.Append(string.Format("{0}!#", this.buttonOwner.IsOpen.ToString()));
                builder.Append(string.Format("{0}!#", (this.buttonOwner.Content != null) ? this.buttonOwner.Content.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", (this.buttonOwner.DropDownContent != null) ? this.buttonOwner.DropDownContent.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", this.buttonOwner.DropDownWidth.ToString()));
                builder.Append(string.Format("{0}!#", this.buttonOwner.DropDownHeight.ToString()));
                builder.Append(string.Format("{0}!#", this.buttonOwner.DropDownButtonPosition.ToString()));
                builder.Append(string.Format("{0}!#", this.buttonOwner.DropDownPlacement.ToString()));
                builder.Append(string.Format("{0}!#", this.buttonOwner.IsBackgroundVisible.ToString()));
                builder.Append(AutomationExtensions.GetBaseControlItemStatus(this.buttonOwner));
                return builder.ToString();
            }

            return string.Empty;
        }

        /// --------------------------------------- Helpers ---------------------------------------

        private static ExpandCollapseState ConvertToExpandCollapseState(bool value)
        {
            if (value)
            {
                return ExpandCollapseState.Expanded;
            }
            else
            {
                return ExpandCollapseState.Collapsed;
            }
        }
    }
}

/*
 * Exposes menu items to UI Automation. It has one peer for RadMenuItem and two subclasses, for
 * separator and group items, and each has its own class name and help text. Every peer builds its
 * item status by serializing the list from GetCustomPropertyValuesCore. The subclasses override
 * that virtual method to change which properties are reported. The base item list is the
 * headered-items-control properties plus eighteen item properties covering drop-down layout, check
 * state, highlight, submenu state, role and command. A separator reports only the plain control
 * properties. A group item reports the headered-items properties plus IconColumnWidth.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadMenuItemAutomationPeer : global::TORBELOR.Windows.Controls.RadMenuItemAutomationPeer
    {
        private RadMenuItem RadMenuItemOwner
        {
            get { return Owner as RadMenuItem; }
        }

        public RadMenuItemAutomationPeer(RadMenuItem owner) : base(owner)
        {
        }

        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var menuItem = RadMenuItemOwner;
            var propertyValues = menuItem.ListHeaderedItemsControlProperties();
            if (menuItem == null) return propertyValues;

            // These entries are appended in a fixed order after the headered-items properties, and
            // the serialized status follows that order.
            propertyValues.Add("InputGestureText", menuItem.InputGestureText);
            propertyValues.Add("IconColumnWidth", menuItem.IconColumnWidth);
            propertyValues.Add("IsSuspendingPopupAnimation", menuItem.IsSuspendingPopupAnimation);
            propertyValues.Add("DropDownPlacement", menuItem.DropDownPlacement);
            propertyValues.Add("DropDownHeight", menuItem.DropDownHeight);
            propertyValues.Add("DropDownWidth", menuItem.DropDownWidth);
            propertyValues.Add("IsCurrent", menuItem.IsCurrent);
            propertyValues.Add("Icon", menuItem.Icon);
            propertyValues.Add("IsCheckable", menuItem.IsCheckable);
            propertyValues.Add("IsChecked", menuItem.IsChecked);
            propertyValues.Add("IsHighlighted", menuItem.IsHighlighted);
            propertyValues.Add("IsSubmenuOpen", menuItem.IsSubmenuOpen);
            propertyValues.Add("Role", menuItem.Role);
            propertyValues.Add("StaysOpenOnClick", menuItem.StaysOpenOnClick);
            propertyValues.Add("IsSeparator", menuItem.IsSeparator);
            propertyValues.Add("Command", menuItem.Command);
            propertyValues.Add("CommandParameter", menuItem.CommandParameter);
            propertyValues.Add("CommandTarget", menuItem.CommandTarget);
            return propertyValues;
        }

        protected override string GetClassNameCore()
        {
            return "RadMenuItem";
        }

        protected override string GetHelpTextCore()
        {
            return "RadMenuItem";
        }

        protected override string GetItemStatusCore()
        {
            return GetCustomPropertyValuesCore().Serialize();
        }
    }

    /// <summary>
    /// The separator peer reuses the RadMenuItem peer's behaviour but narrows the reported
    /// properties.
    /// </summary>
    public class RadMenuSeparatorItemAutomationPeer : RadMenuItemAutomationPeer
    {
        private RadMenuSeparatorItem RadMenuSeparatorItemOwner
        {
            get { return Owner as RadMenuSeparatorItem; }
        }

        public RadMenuSeparatorItemAutomationPeer(RadMenuSeparatorItem separator)
            : base(separator)
        {
        }

        internal override IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            // Separators report the plain control property list, not the headered-items list, so
            // none of the menu item keys above appear in their status.
            return RadMenuSeparatorItemOwner.ListControlProperties();
        }

        protected override string GetClassNameCore()
        {
            return "RadMenuSeparatorItem";
        }

        protected override string GetHelpTextCore()
        {
            return "RadMenuSeparatorItem";
        }

        protected override string GetItemStatusCore()
        {
            return GetCustomPropertyValuesCore().Serialize();
        }
    }

    /// <summary>
    /// Group items report a small list: headered-items properties plus IconColumnWidth, with no
    /// command or check-state entries.
    /// </summary>
    public class RadMenuGroupItemAutomationPeer : RadMenuItemAutomationPeer
    {
        private RadMenuGroupItem RadMenuGroupItemOwner
        {
            get { return Owner as RadMenuGroupItem; }
        }

        public RadMenuGroupItemAutomationPeer(RadMenuGroupItem groupItem) : base(groupItem)
        {
        }

        internal override IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var menuItem = RadMenuGroupItemOwner;
            var propertyValues = menuItem.ListHeaderedItemsControlProperties();
            if (menuItem == null) return propertyValues;

            propertyValues.Add("IconColumnWidth", menuItem.IconColumnWidth);
            return propertyValues;
        }

        protected override string GetClassNameCore()
        {
            return "RadMenuGroupItem";
        }

        protected override string GetHelpTextCore()
        {
            return "RadMenuGroupItem";
        }

        protected override string GetItemStatusCore()
        {
            return GetCustomPropertyValuesCore().Serialize();
        }
    }
}

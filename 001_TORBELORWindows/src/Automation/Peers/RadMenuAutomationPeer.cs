/*
 * Exposes a RadMenu to UI Automation with a fixed class name and help text. Its item status is the
 * serialized form of a property list: the items-control properties followed by six menu settings,
 * namely click-to-open behaviour, icon column width, top-level show and hide delays, and
 * orientation. The list is rebuilt on every GetItemStatusCore call.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadMenuAutomationPeer : global::TORBELOR.Windows.Controls.RadMenuAutomationPeer
    {
        private RadMenu RadMenuOwner
        {
            get { return Owner as RadMenu; }
        }

        public RadMenuAutomationPeer(RadMenu owner) : base(owner)
        {
        }

        /// <summary>
        /// This is internal virtual so a derived peer can supply its own list while
        /// GetItemStatusCore stays the same.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var menu = RadMenuOwner;
            var propertyValues = menu.ListItemsControlProperties();
            if (menu == null) return propertyValues;

            propertyValues.Add("ClickToOpen", menu.ClickToOpen);
            propertyValues.Add("IconColumnWidth", menu.IconColumnWidth);
            propertyValues.Add("WaitForTopLevelHeaderHideDuration", menu.WaitForTopLevelHeaderHideDuration);
            propertyValues.Add("TopLevelShowDelay", menu.TopLevelShowDelay);
            propertyValues.Add("TopLevelHideDelay", menu.TopLevelHideDelay);
            propertyValues.Add("Orientation", menu.Orientation);
            return propertyValues;
        }

        protected override string GetClassNameCore()
        {
            return "RadMenu";
        }

        protected override string GetHelpTextCore()
        {
            return "RadMenu";
        }

        protected override string GetItemStatusCore()
        {
            return GetCustomPropertyValuesCore().Serialize();
        }
    }
}

/*
 * Exposes a RadContextMenu to UI Automation with a fixed class name and help text, and with an
 * item status serialized from a list of name/value pairs. The list starts from the items-control
 * properties and then gets fourteen context-menu properties appended in a fixed order.
 * GetItemStatusCore rebuilds the list on each request, so the status shows current values. Because
 * GetCustomPropertyValuesCore is internal virtual, a derived peer can replace the list and still
 * reuse the serialization path.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadContextMenuAutomationPeer : global::TORBELOR.Windows.Controls.RadContextMenuAutomationPeer
    {
        private RadContextMenu RadContextMenuOwner
        {
            get { return Owner as RadContextMenu; }
        }

        public RadContextMenuAutomationPeer(RadContextMenu owner) : base(owner)
        {
        }

        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var contextMenu = RadContextMenuOwner;
            var propertyValues = contextMenu.ListItemsControlProperties();
            if (contextMenu == null) return propertyValues;

            // The names added here are the keys a reader of the serialized status looks up.
            // Renaming or reordering them changes the item status text.
            propertyValues.Add("IconColumnWidth", contextMenu.IconColumnWidth);
            propertyValues.Add("MousePosition", contextMenu.MousePosition);
            propertyValues.Add("AttachOnHandledEvents", contextMenu.AttachOnHandledEvents);
            propertyValues.Add("EventName", contextMenu.EventName);
            propertyValues.Add("HorizontalOffset", contextMenu.HorizontalOffset);
            propertyValues.Add("IsOpen", contextMenu.IsOpen);
            propertyValues.Add("ModifierKey", contextMenu.ModifierKey);
            propertyValues.Add("Placement", contextMenu.Placement);
            propertyValues.Add("PlacementRectangle", contextMenu.PlacementRectangle);
            propertyValues.Add("StaysOpen", contextMenu.StaysOpen);
            propertyValues.Add("VerticalOffset", contextMenu.VerticalOffset);
            propertyValues.Add("InheritDataContext", contextMenu.InheritDataContext);
            propertyValues.Add("PlacementTarget", contextMenu.PlacementTarget);
            propertyValues.Add("UIElement", contextMenu.UIElement);
            return propertyValues;
        }
        protected override string GetClassNameCore()
        {
            return "RadContextMenu";
        }

        protected override string GetHelpTextCore()
        {
            return "RadContextMenu";
        }

        protected override string GetItemStatusCore()
        {
            return GetCustomPropertyValuesCore().Serialize();
        }
    }
}

/*
 * Exposes a legend to UI Automation as a custom control whose children are the peers of the
 * LegendItemControl elements found under it. Together with LegendItemControlAutomationPeer, this
 * builds a legend-to-items automation tree. The item status serializes the framework-element
 * properties, followed by the default marker geometry and hover mode. GetItemStatusCore is sealed,
 * so subclasses keep this format.
 */
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.Legend;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadLegendAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadLegendAutomationPeer(RadLegend owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass of RadLegend reports its own class name.
            return this.Owner.GetType().Name;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "rad legend";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            var children = new List<AutomationPeer>();
            // Children come only from the LegendItemControl elements returned by GetChildren,
            // replacing the base element walk, so no other element inside the legend appears as a
            // child here.
            foreach (var child in this.Owner.GetChildren<LegendItemControl>())
            {
                // An existing peer is reused so repeated queries return the same peer object; a
                // new one is created only when the item has none yet.
                var peer = UIElementAutomationPeer.FromElement(child);
                if (peer == null)
                {
                    peer = UIElementAutomationPeer.CreatePeerForElement(child);
                }
                children.Add(peer);
            }
            return children;
        }

        protected override string GetHelpTextCore()
        {
            return "RadLegend";
        }

        protected sealed override string GetItemStatusCore()
        {
            return PropertyValuePairExtensions.Serialize(GetCustomPropertyValuesCore());
        }

        private List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            RadLegend d = this.Owner as RadLegend;
            List<PropertyValuePair> ret = PropertyValuePairExtensions.ListFrameworkElementProperties(d);

            // Legend-specific pairs are appended after the framework-element pairs, and only when
            // the owner is a RadLegend.
            if (d != null)
            {
                ret.Add(new PropertyValuePair("DefaultMarkerGeometry", d.DefaultMarkerGeometry));
                ret.Add(new PropertyValuePair("HoverMode", d.HoverMode));
            }

            return ret;
        }
    }
}

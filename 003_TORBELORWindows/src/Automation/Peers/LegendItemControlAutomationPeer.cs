/*
 * Exposes a legend item to UI Automation as a header item. Its name is the string form of its
 * content. Its item status serializes the framework-element properties, followed by the hover
 * state, visual state and actual marker geometry. GetItemStatusCore is sealed, so subclasses
 * cannot replace this serialized status.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls.Legend;

namespace TORBELOR.Windows.Automation.Peers
{
    public class LegendItemControlAutomationPeer : FrameworkElementAutomationPeer
    {
        public LegendItemControlAutomationPeer(LegendItemControl owner)
            : base(owner)
        {
        }

        protected override string GetNameCore()
        {
            var element = this.Owner as LegendItemControl;
            // A null owner or null Content yields an empty name rather than null; otherwise the
            // name is whatever Content.ToString returns.
            return element == null || element.Content == null ? string.Empty : element.Content.ToString();
        }

        protected override string GetClassNameCore()
        {
            // Uses the runtime type, so a subclass of LegendItemControl reports its own class
            // name.
            return this.Owner.GetType().Name;
        }

        protected override string GetLocalizedControlTypeCore()
        {
            return "legend item control";
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.HeaderItem;
        }

        protected override string GetHelpTextCore()
        {
            return "LegendItemControl";
        }

        protected sealed override string GetItemStatusCore()
        {
            return PropertyValuePairExtensions.Serialize(GetCustomPropertyValuesCore());
        }

        private List<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            LegendItemControl d = this.Owner as LegendItemControl;
            List<PropertyValuePair> ret = PropertyValuePairExtensions.ListFrameworkElementProperties(d);

            // The three legend-specific pairs are appended after the framework-element pairs, and
            // only when the owner really is a LegendItemControl.
            if (d != null)
            {
                ret.Add(new PropertyValuePair("IsHovered", d.IsHovered));
                ret.Add(new PropertyValuePair("VisualState", d.VisualState));
                ret.Add(new PropertyValuePair("ActualMarkerGeometry", d.ActualMarkerGeometry));
            }

            return ret;
        }
    }
}

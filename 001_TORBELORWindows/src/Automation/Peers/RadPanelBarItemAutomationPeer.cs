/*
 * Gives a panel bar item its UI Automation identity on top of the tree view item peer it derives
 * from. UI Automation clients call the Core overrides to read a fixed control type, class name,
 * help text and item type. They also get a name resolved from the base peer with a fallback, and a
 * delimited status string built from the item's current state. GetPattern narrows the patterns
 * this peer admits to three and answers them with the peer itself. Each call casts Owner back to
 * the item, so no method keeps state between calls.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers {
    /// <summary>
    /// Exposes <see cref="RadPanelBarItem" /> type to UI Automation.
    /// </summary>
    public class RadPanelBarItemAutomationPeer : RadTreeViewItemAutomationPeer {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadPanelBarItemAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">The <see cref="RadPanelBarItem" /> which is associated with this peer.</param>
        public RadPanelBarItemAutomationPeer(RadPanelBarItem owner)
            : base(owner) {
        }

        /// <summary>
        /// Gets the control pattern for the <see cref="RadPanelBarItem" /> that is associated with this <see cref="RadPanelBarItemAutomationPeer" />.
        /// </summary>
        /// <param name="patternInterface">The pattern that extends the <see cref="RadPanelBarItem" /> associated with this peer.</param>
        /// <returns>An instance of <see cref="System.Object" />if the specified control pattern is supported; otherwise, <c>null</c>.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        public override object GetPattern(PatternInterface patternInterface) {
            // Only these three patterns are recognised. Every other request, including ones the
            // base peer might support, gets null, because the base GetPattern is never consulted.
            // Adding a pattern means adding a case here as well as providing its members.
            switch (patternInterface) {
                case PatternInterface.SelectionItem:
                case PatternInterface.ExpandCollapse:
                case PatternInterface.ScrollItem:
                    // The peer itself is returned as the provider. The selection, expand/collapse
                    // and scroll-into-view calls therefore land on members this class does not
                    // declare and so inherits from its base type.
                    return this;
            }

            // Null tells UI Automation the pattern is unsupported for this element.
            return null;
        }

        /// <summary>
        /// Gets the <see cref="AutomationControlType" /> for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.Custom" /> enumeration value.</returns>
        /// <remarks>This property has no default implementation. It must be implemented by any class that uses the UI Automation class framework.</remarks>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override AutomationControlType GetAutomationControlTypeCore() {
            // The item reports no standard control type, so clients that want a readable role have
            // the item type and class name below to go on.
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the name of the <see cref="RadPanelBarItem" /> that is associated with this <see cref="RadPanelBarItemAutomationPeer" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadPanelBarItem" />.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetClassNameCore() {
            // typeof is fixed at compile time, so a subclass of RadPanelBarItem still reports
            // "RadPanelBarItem" rather than its own type name.
            return typeof(RadPanelBarItem).Name;
        }

        /// <summary>
        /// Gets the help text for the <see cref="RadPanelBarItem" />.
        /// </summary>
        /// <returns>The name of the <see cref="RadPanelBarItem" /> type.</returns>
        /// <remarks>This method is called by <see cref="M:GetHelpText" />, which is intended for use by test automation toolsets rather than in the production UI. Therefore, implementations of this method should return the fully realized help text even if the top-level Automation Element is offscreen.</remarks>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetHelpTextCore() {
            // Help text is the same constant type name as the class name, not anything taken from
            // the item's content.
            return typeof(RadPanelBarItem).Name;
        }

        /// <summary>
        /// Gets the localized description of the type of element that is associated with this <see cref="RadPanelBarItem" />.
        /// </summary>
        /// <returns>A string that is the localized description of the <see cref="RadPanelBarItem" />; <c>null</c> to use the default implementation from <see cref="P:AutomationControlType" />.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetItemTypeCore() {
            // A fixed string is returned whatever the item holds.
            return "PanelBar Item";
        }

        /// <summary>
        /// Gets the current status of the <see cref="RadPanelBarItem" />.
        /// </summary>
        /// <returns>The status values of the <see cref="RadPanelBarItem" />, each followed by the "!#" delimiter.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetItemStatusCore() {
            // Owner comes back as a UIElement and must be cast. The constructor only accepts a
            // RadPanelBarItem, but the null check still yields an empty status instead of throwing
            // if the cast fails.
            RadPanelBarItem itemPanelBarItem = Owner as RadPanelBarItem;
            if (itemPanelBarItem == null) {
                return string.Empty;
            }

            // Status is positional: selected, expanded, editable and header text, each ending in
            // "!#", then the base control status. For example, an item with IsSelected true,
            // IsExpanded false, IsEditable false and header "Inbox" starts
            // "True!#False!#False!#Inbox!#". Reordering these appends changes what each position
            // means to anything splitting on the delimiter.
            StringBuilder builderStatus = new StringBuilder();

            builderStatus.Append(string.Format("{0}!#", itemPanelBarItem.IsSelected));
            builderStatus.Append(string.Format("{0}!#", itemPanelBarItem.IsExpanded));
            builderStatus.Append(string.Format("{0}!#", itemPanelBarItem.IsEditable));
            builderStatus.Append(string.Format("{0}!#", itemPanelBarItem.Header));
            // The base control status is appended as it is, with no delimiter added here, so it
            // follows straight after the header's "!#".
            builderStatus.Append(itemPanelBarItem.GetBaseControlItemStatus());

            return builderStatus.ToString();
        }

        /// <summary>
        /// Gets the name of the RadPanelBarItem.
        /// </summary>
        /// <returns>The name from the base implementation, otherwise the element's Name, otherwise an empty string.</returns>
        /// <remarks>
        /// <para>This API supports the product infrastructure and is not intended to be used from the application level. Using this API can negatively affect the product performance, throughput and scalability.</para>
        /// </remarks>
        protected override string GetNameCore() {
            // A non-empty name from the base peer always wins, so the element's Name is only
            // consulted when that is null or empty.
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name)) {
                return name;
            }

            // The fallback is the item's Name property. When both are empty the method still
            // returns an empty string, never null.
            RadPanelBarItem panelBarItem = Owner as RadPanelBarItem;
            if (panelBarItem != null) {
                if (!string.IsNullOrEmpty(panelBarItem.Name)) {
                    return panelBarItem.Name;
                }
            }

            return string.Empty;
        }
    }
}

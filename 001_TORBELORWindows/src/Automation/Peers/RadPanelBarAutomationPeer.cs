/*
 * Exposes a panel bar to UI Automation by reusing the tree peer's Selection and Scroll patterns,
 * while reporting a Custom control type and its own class name. The children are peers of the
 * realized RadPanelBarItem containers. The status and the name are reported in the panel bar's own
 * format.
 */
using System.Windows.Automation.Peers;
using System.Text;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Automation.Peers;
using System.Collections.Generic;
using System.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadPanelBarAutomationPeer : RadTreeViewAutomationPeer
    {
        public RadPanelBarAutomationPeer(RadPanelBar owner) : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadPanelBar).Name;
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadPanelBar).Name;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Follows the same walk as the tree peer but matches RadPanelBarItem containers. It
        /// returns null when there are no items and skips indexes without a realized panel bar
        /// item.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            ItemsControl owner = (ItemsControl)this.Owner;
            ItemCollection items = owner.Items;
            if (items.Count <= 0)
            {
                return null;
            }

            List<AutomationPeer> childrenPeers = new List<AutomationPeer>(items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                RadPanelBarItem container = owner.ItemContainerGenerator.ContainerFromIndex(i) as RadPanelBarItem;
                if (container != null)
                {
                    AutomationPeer childPeer = UIElementAutomationPeer.FromElement(container) ??
                        UIElementAutomationPeer.CreatePeerForElement(container);
                    if (childPeer != null)
                    {
                        childrenPeers.Add(childPeer);
                    }
                }
            }

            return childrenPeers;
        }

        /// <summary>
        /// Only IsEditable and ExpandMode are written as '!#'-terminated fields. The selected
        /// item's text ends the string without a separator, and no base control status is appended.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            RadPanelBar panelBar = this.Owner as RadPanelBar;
            if (panelBar == null)
            {
                return string.Empty;
            }

            StringBuilder itemStatus = new StringBuilder();
            itemStatus.Append(string.Format("{0}!#", panelBar.IsEditable ));
            itemStatus.Append(string.Format("{0}!#",panelBar.ExpandMode ));

            string selectedItemStatus = panelBar.SelectedItem != null ? panelBar.SelectedItem.ToString() : string.Empty;
            itemStatus.Append(selectedItemStatus);
            return itemStatus.ToString();
        }

        /// <summary>
        /// Prefers the base name, then the control's Name, and otherwise returns an empty string.
        /// </summary>
        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            RadPanelBar panelBar = this.Owner as RadPanelBar;
            if (panelBar != null && !string.IsNullOrEmpty(panelBar.Name))
            {
                return panelBar.Name;
            }

            return string.Empty;

        }
    }
}

/*
 * Describes a single outlook bar item to UI Automation on top of the tab item peer. It reports its
 * class and help text by type name, and its status as a '!#'-separated list of icons, minimized
 * content, content and header, followed by the base control status.
 */
using System.Windows.Automation.Peers;
using System.Text;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadOutlookBarItemAutomationPeer : RadTabItemAutomationPeer
    {
        /// <summary>
        /// Reaches the bar through the parent peer passed to the constructor, so this peer depends
        /// on having been created by a RadOutlookBarAutomationPeer.
        /// </summary>
        private RadOutlookBar OutlookBar
        {
            get
            {
                return (this.ItemsControlAutomationPeer as RadOutlookBarAutomationPeer).Owner as RadOutlookBar;
            }
        }

        public RadOutlookBarItemAutomationPeer(object item, RadOutlookBarAutomationPeer outlookAutomationPeer)
            : base(item, outlookAutomationPeer)
        {
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadOutlookBarItem).Name;
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadOutlookBarItem).Name;
        }

        protected override string GetItemStatusCore()
        {
            // Item may be a data object, so the realized container is looked up first. When no
            // container has been generated, the status is an empty string.
            RadOutlookBarItem item = this.OutlookBar.ItemContainerGenerator.ContainerFromItem(Item) as RadOutlookBarItem;
            if (item == null)
            {
                return string.Empty;
            }

            StringBuilder itemStatus = new StringBuilder();
            itemStatus.Append(string.Format("{0}!#", item.Icon == null ? string.Empty : item.Icon.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.SmallIcon == null ? string.Empty : item.SmallIcon.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.MinimizedContent == null ? string.Empty : item.MinimizedContent.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.Content == null ? string.Empty : item.Content.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.Header == null ? string.Empty : item.Header.ToString()));
            itemStatus.Append(AutomationExtensions.GetBaseControlItemStatus(item));
            return itemStatus.ToString();
        }
    }
}

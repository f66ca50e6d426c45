/*
 * An item of a RadPanelBar: its header is a bar that opens and closes the item's children with a
 * single click.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    public class RadPanelBarItem : RadTreeViewItem
    {
        static RadPanelBarItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadPanelBarItem), new FrameworkPropertyMetadata(typeof(RadPanelBarItem)));
        }

        internal override void OnHeaderClicked(int clickCount)
        {
            RadTreeView tree = this.ParentTreeView;
            if (clickCount == 1 && (this.HasItems || (tree != null && tree.IsLoadOnDemandEnabled)))
            {
                this.SetCurrentValue(IsExpandedProperty, !this.IsExpanded);
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadPanelBarItem();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadPanelBarItemAutomationPeer(this);
        }
    }
}

/*
 * A panel bar (accordion): a tree whose items (RadPanelBarItem) open and close their children
 * with a click on the header. With ExpandMode Single, opening an item closes its open siblings.
 */
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// With ExpandMode Single, expanding an item closes the other open items under the same parent.
    /// Deeper levels are handled on their own, so each nested list can keep one item open.
    /// </summary>
    public class RadPanelBar : RadTreeView
    {
        /// <summary>
        /// ExpandMode is read only when an item expands, and it has no change callback. Switching
        /// it to Single therefore leaves items that are already open as they are until the next
        /// expansion.
        /// </summary>
        public static readonly DependencyProperty ExpandModeProperty =
            DependencyProperty.Register("ExpandMode", typeof(ExpandMode), typeof(RadPanelBar), new PropertyMetadata(ExpandMode.Single));

        static RadPanelBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadPanelBar), new FrameworkPropertyMetadata(typeof(RadPanelBar)));
        }

        public ExpandMode ExpandMode
        {
            get { return (ExpandMode)this.GetValue(ExpandModeProperty); }
            set { this.SetValue(ExpandModeProperty, value); }
        }

        /// <summary>
        /// Siblings are found through the parent ItemsControl of the expanded container, which is
        /// either this bar or a parent item. With three root items where A is open, expanding B
        /// closes A and leaves any open children of A untouched.
        /// </summary>
        internal override void OnItemExpanded(RadTreeViewItem item)
        {
            base.OnItemExpanded(item);
            ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(item);
            if (this.ExpandMode != ExpandMode.Single || owner == null)
            {
                return;
            }

            for (int i = 0; i < owner.Items.Count; i++)
            {
                // Siblings without a generated container come back null and are skipped.
                RadTreeViewItem sibling = owner.ItemContainerGenerator.ContainerFromIndex(i) as RadTreeViewItem;
                if (sibling != null && sibling != item && sibling.IsExpanded)
                {
                    // SetCurrentValue changes IsExpanded without replacing a binding or local
                    // value set on the sibling.
                    sibling.SetCurrentValue(RadTreeViewItem.IsExpandedProperty, false);
                }
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RadPanelBarItem();
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadPanelBarAutomationPeer(this);
        }
    }
}

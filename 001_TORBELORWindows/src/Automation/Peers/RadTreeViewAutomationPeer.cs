/*
 * Exposes a tree to UI Automation as a Tree control with the Selection and Scroll patterns.
 * Selection reports at most the one selected container. The Scroll pattern is borrowed from the
 * tree's ScrollViewer peer. The children are peers of the realized top-level item containers. The
 * item status lists editing, drag-drop, load-on-demand, tri-state, virtualization, path separator,
 * selection mode and the selected item, separated by '!#'.
 */
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Text;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadTreeViewAutomationPeer : FrameworkElementAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Any SelectionMode other than the enum's zero value counts as allowing multiple
        /// selection. A null or non-tree owner reports false.
        /// </summary>
        bool ISelectionProvider.CanSelectMultiple
        {
            get
            {
                RadTreeView owner = this.Owner as RadTreeView;
                return owner != null && owner.SelectionMode != 0;
            }
        }

        bool ISelectionProvider.IsSelectionRequired
        {
            get
            {
                return false;
            }
        }

        public RadTreeViewAutomationPeer(RadTreeView owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Only Selection and Scroll are answered here. Every other pattern returns null instead of
        /// the base result.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.Selection)
            {
                return this;
            }
            else if (patternInterface == PatternInterface.Scroll)
            {
                RadTreeView tree = (RadTreeView)this.Owner;
                if (tree.ScrollViewer != null)
                {
                    // The scroll viewer's own peer does the scrolling. Setting its EventsSource to
                    // this peer makes scroll events appear to come from the tree. When there is no
                    // ScrollViewer, or its peer lacks IScrollProvider, the result is null.
                    AutomationPeer scrollViewerPeer = UIElementAutomationPeer.CreatePeerForElement(tree.ScrollViewer);
                    IScrollProvider scrollProvider = scrollViewerPeer as IScrollProvider;
                    if (scrollProvider != null)
                    {
                        scrollViewerPeer.EventsSource = this;
                        return scrollProvider;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Only SelectedContainer is consulted, so the result holds at most one provider.
        /// FromElement returns only an existing peer, so a selected container that has no peer yet
        /// yields an empty array, not null.
        /// </summary>
        IRawElementProviderSimple[] ISelectionProvider.GetSelection()
        {
            IRawElementProviderSimple[] selection = null;
            RadTreeViewItem selectedContainer = ((RadTreeView)this.Owner).SelectedContainer;
            if (selectedContainer != null)
            {
                AutomationPeer selectedPeer = UIElementAutomationPeer.FromElement(selectedContainer);
                if (selectedPeer != null)
                {
                    selection = new IRawElementProviderSimple[] {
                this.ProviderFromPeer(selectedPeer)
            };
                }
            }

            if (selection == null)
            {
                selection = new IRawElementProviderSimple[0];
            }

            return selection;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tree;
        }

        /// <summary>
        /// Gets the collection of child elements of the RadTreeView that are represented by AutomationPeer elements.
        /// </summary>
        /// <returns>
        /// A list of child System.Windows.Automation.Peers.AutomationPeer elements.
        /// </returns>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            // Returns null, not an empty list, when there are no items. Only realized containers
            // are included: with 10 items and containers generated for indexes 0 to 3, four peers
            // are returned. Existing peers are reused before new ones are created.
            ItemsControl owner = (ItemsControl)this.Owner;
            ItemCollection items = owner.Items;
            if (items.Count <= 0)
            {
                return null;
            }

            List<AutomationPeer> childrenPeers = new List<AutomationPeer>(items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                RadTreeViewItem container = owner.ItemContainerGenerator.ContainerFromIndex(i) as RadTreeViewItem;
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

        protected override string GetClassNameCore()
        {
            return typeof(RadTreeView).Name;
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadTreeView).Name;
        }

        protected override string GetItemStatusCore()
        {
            RadTreeView treeView = this.Owner as RadTreeView;
            if (treeView == null)
            {
                return string.Empty;
            }

            StringBuilder itemStatus = new StringBuilder();
            // Booleans are written as True or False, and each field ends with '!#'. The base
            // control status follows the selected item field.
            itemStatus.Append(string.Format("{0}!#", treeView.IsEditable));
            itemStatus.Append(string.Format("{0}!#", treeView.IsDragDropEnabled));
            itemStatus.Append(string.Format("{0}!#", treeView.IsLoadOnDemandEnabled));
            itemStatus.Append(string.Format("{0}!#", treeView.IsTriStateMode));
            itemStatus.Append(string.Format("{0}!#", treeView.IsVirtualizing));
            itemStatus.Append(string.Format("{0}!#", treeView.PathSeparator));
            itemStatus.Append(string.Format("{0}!#", treeView.SelectionMode.ToString()));
            string selectedItemStatus = treeView.SelectedItem != null ? treeView.SelectedItem.ToString() : string.Empty;
            itemStatus.Append(string.Format("{0}!#", selectedItemStatus));
            itemStatus.Append(AutomationExtensions.GetBaseControlItemStatus(treeView));
            return itemStatus.ToString();
        }

    }
}

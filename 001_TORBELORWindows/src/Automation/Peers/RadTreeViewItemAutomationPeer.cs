/*
 * Exposes a tree item to UI Automation as a tree item that can be selected, expanded or collapsed
 * (a leaf reports LeafNode and refuses both) and scrolled into view. Its name is the base name,
 * or else a text header.
 */
using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// The peer serves all three patterns itself, and all of them act on the owning
    /// RadTreeViewItem's own dependency properties.
    /// </summary>
    public class RadTreeViewItemAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider, IExpandCollapseProvider, IScrollItemProvider
    {
        public RadTreeViewItemAutomationPeer(RadTreeViewItem owner)
            : base(owner)
        {
        }

        bool ISelectionItemProvider.IsSelected
        {
            // This reads the item's own IsSelected; it does not ask the tree what is selected.
            get { return this.Item.IsSelected; }
        }

        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
        {
            get
            {
                // The container is the parent tree's peer. It is null when the item has no parent
                // tree or no peer is made for that tree.
                RadTreeView tree = this.Item.ParentTreeView;
                AutomationPeer treePeer = tree != null ? UIElementAutomationPeer.CreatePeerForElement(tree) : null;
                return treePeer != null ? this.ProviderFromPeer(treePeer) : null;
            }
        }

        ExpandCollapseState IExpandCollapseProvider.ExpandCollapseState
        {
            get
            {
                RadTreeViewItem item = this.Item;
                // The leaf test comes first, so a leaf reports LeafNode even if its IsExpanded is
                // true.
                if (this.IsLeaf)
                {
                    return ExpandCollapseState.LeafNode;
                }

                return item.IsExpanded ? ExpandCollapseState.Expanded : ExpandCollapseState.Collapsed;
            }
        }

        private RadTreeViewItem Item
        {
            // The cast cannot fail, because the constructor only accepts a RadTreeViewItem as
            // owner.
            get { return (RadTreeViewItem)this.Owner; }
        }

        private bool IsLeaf
        {
            get
            {
                RadTreeView tree = this.Item.ParentTreeView;
                // An item with no children counts as a leaf only if the tree does not load on
                // demand. For example, an empty item is LeafNode when IsLoadOnDemandEnabled is
                // off, but with it on the item reports Collapsed and can be expanded.
                return !this.Item.HasItems && (tree == null || !tree.IsLoadOnDemandEnabled);
            }
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            // The peer is returned for all three patterns that it implements.
            if (patternInterface == PatternInterface.SelectionItem || patternInterface == PatternInterface.ExpandCollapse || patternInterface == PatternInterface.ScrollItem)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        void ISelectionItemProvider.Select()
        {
            this.Item.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, true);
        }

        void ISelectionItemProvider.AddToSelection()
        {
            // This does the same as Select: it sets IsSelected on this item and clears no other
            // item here.
            this.Item.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, true);
        }

        void ISelectionItemProvider.RemoveFromSelection()
        {
            // This clears IsSelected on this item only.
            this.Item.SetCurrentValue(RadTreeViewItem.IsSelectedProperty, false);
        }

        void IExpandCollapseProvider.Expand()
        {
            this.SetIsExpanded(true);
        }

        void IExpandCollapseProvider.Collapse()
        {
            this.SetIsExpanded(false);
        }

        void IScrollItemProvider.ScrollIntoView()
        {
            // BringIntoView raises WPF's request-bring-into-view event, which a ScrollViewer
            // ancestor handles by scrolling.
            this.Item.BringIntoView();
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TreeItem;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadTreeViewItem).Name;
        }

        protected override string GetNameCore()
        {
            string name = base.GetNameCore();
            // The ?? operator binds tighter than ?:, so when the base name is empty the name is
            // the header if it is a string, otherwise an empty string. For example, a TextBlock
            // header gives an empty name.
            return string.IsNullOrEmpty(name) ? this.Item.Header as string ?? string.Empty : name;
        }

        private void SetIsExpanded(bool isExpanded)
        {
            if (this.IsLeaf)
            {
                // This guard is shared by Expand and Collapse, so both throw for a leaf, as IsLeaf
                // decides it.
                throw new InvalidOperationException("A tree item without children can't be expanded or collapsed.");
            }

            // SetCurrentValue keeps any binding on IsExpanded in place.
            this.Item.SetCurrentValue(RadTreeViewItem.IsExpandedProperty, isExpanded);
        }
    }
}

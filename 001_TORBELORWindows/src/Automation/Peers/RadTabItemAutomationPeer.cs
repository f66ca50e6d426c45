/*
 * Exposes one tab of a RadTabControl, by its item, to UI Automation: a tab item that can be
 * selected, whose children include the content the control shows while the tab is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Serves the SelectionItem pattern itself, but keeps no selection state: selection is always
    /// read from and written to the owning RadTabControl's SelectedItem.
    /// </summary>
    public class RadTabItemAutomationPeer : ItemAutomationPeer, ISelectionItemProvider
    {
        public RadTabItemAutomationPeer(object item, RadTabControlAutomationPeer tabControlAutomationPeer)
            : base(item, tabControlAutomationPeer)
        {
        }

        bool ISelectionItemProvider.IsSelected
        {
            // The item is compared with Equals, so an item equal by value to the selected one also
            // reports as selected. The result is false when the parent peer's owner is not a
            // RadTabControl.
            get { return this.TabControl != null && Equals(this.TabControl.SelectedItem, this.Item); }
        }

        IRawElementProviderSimple ISelectionItemProvider.SelectionContainer
        {
            // The container is the parent peer passed to the constructor, which is the tab
            // control's peer.
            get { return this.ProviderFromPeer(this.ItemsControlAutomationPeer); }
        }

        private RadTabControl TabControl
        {
            // This is null when the parent peer's owner is not a RadTabControl, so every member
            // that uses it checks for null first.
            get { return this.ItemsControlAutomationPeer.Owner as RadTabControl; }
        }

        /// <summary>
        /// Gets the item of the tab control this peer stands for.
        /// </summary>
        public object GetItem()
        {
            return this.Item;
        }

        void ISelectionItemProvider.Select()
        {
            if (this.TabControl != null)
            {
                // SetCurrentValue changes the value without removing a binding or style setter on
                // SelectedItem, so a two-way binding still carries the new selection to its
                // source.
                this.TabControl.SetCurrentValue(RadTabControl.SelectedItemProperty, this.Item);
            }
        }

        /// <summary>
        /// A tab control selects one tab at a time, so adding to the selection means selecting this
        /// tab, which replaces the previous one.
        /// </summary>
        void ISelectionItemProvider.AddToSelection()
        {
            ((ISelectionItemProvider)this).Select();
        }

        void ISelectionItemProvider.RemoveFromSelection()
        {
            // This throws even when this tab is not the selected one.
            throw new InvalidOperationException("A tab control always has a tab selected.");
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only SelectionItem is answered here; every other pattern goes to the base peer.
            if (patternInterface == PatternInterface.SelectionItem)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.TabItem;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadTabItem).Name;
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // The base can return null, so the list starts empty in that case and content can
            // still be added.
            List<AutomationPeer> children = base.GetChildrenCore() ?? new List<AutomationPeer>();
            RadTabControl tabControl = this.TabControl;
            ContentPresenter contentElement = tabControl == null ? null : tabControl.SelectedContentElement;
            // The presenter shows only the selected tab's content, so only that tab's peer adopts
            // it. For example, with three tabs and the second selected, only the second peer lists
            // the content; the other two report just their base children.
            if (contentElement != null && Equals(tabControl.SelectedItem, this.Item))
            {
                // A new peer is made for the presenter on each call only to enumerate its
                // children: the presenter is not listed itself, but its children are.
                List<AutomationPeer> contentChildren = new FrameworkElementAutomationPeer(contentElement).GetChildren();
                if (contentChildren != null)
                {
                    children.AddRange(contentChildren);
                }
            }

            return children;
        }
    }
}

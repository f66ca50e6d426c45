/*
 * Exposes one data item of a RadListBox to UI Automation as a list item that clients can select,
 * deselect and scroll to. The peer holds the data item rather than its container and reaches the
 * list box through its parent RadListBoxAutomationPeer. Selection requests go to the list box's
 * SelectionHelper. IsSelected reads SelectedItems, so it answers even when no container exists for
 * the item. Item status is the container's properties serialized as XML.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers {
    public class RadListBoxItemAutomationPeer : ItemAutomationPeer, ISelectionItemProvider, IScrollItemProvider {

        public RadListBoxItemAutomationPeer(object owner, RadListBoxAutomationPeer listBoxAutomationPeer)
            : base(owner, listBoxAutomationPeer) {
        }

        public bool IsSelected {
            get { return ListBox.SelectedItems.Contains(Item); }
        }

        private RadListBox ListBox {
            // The cast holds because the constructor accepts only a RadListBoxAutomationPeer as
            // parent.
            get { return ((RadListBoxAutomationPeer)ItemsControlAutomationPeer).ListBoxOwner; }
        }

        /// <summary>
        /// ContainerFromItem can return null when no container has been generated for the item, so
        /// callers must check the result.
        /// </summary>
        private RadListBoxItem ListBoxItem { get { return ListBox.ItemContainerGenerator.ContainerFromItem(Item) as RadListBoxItem; } }

        protected override AutomationControlType GetAutomationControlTypeCore() {
            return AutomationControlType.ListItem;
        }

        public override object GetPattern(PatternInterface patternInterface) {
            if(patternInterface == PatternInterface.SelectionItem ||
                patternInterface == PatternInterface.ScrollItem) {
                return this;
            }
            return base.GetPattern(patternInterface);
        }

        public void AddToSelection() {
            if (ListBox == null) return;
            // Each selection method wraps the single item in a one-element array for the
            // SelectionHelper.
            ListBox.SelectionHelper.AddToSelection(new[] { Item });
        }

        public void RemoveFromSelection() {
            if (ListBox == null) return;
            ListBox.SelectionHelper.DeselectItems(new[] { Item });
        }

        public void Select() {
            if (ListBox == null) return;
            ListBox.SelectionHelper.SelectItems(new[] { Item });
        }

        public IRawElementProviderSimple SelectionContainer {
            // The selection container is the parent list peer that created this item peer.
            get { return ProviderFromPeer(ItemsControlAutomationPeer); }
        }

        public void ScrollIntoView() {
            if (ListBox != null) {
                ListBox.ScrollIntoView(Item);
            }
        }
        /// <summary>
        /// IsSelected here is read from the container, unlike the IsSelected property above, which
        /// reads SelectedItems. Without a container, only what the shared helper returns for null
        /// is reported.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore() {
            RadListBoxItem listBoxItem = ListBoxItem;
            List<PropertyValuePair> propertyValuePairs = PropertyValuePairExtensions.ListContentControlProperties(listBoxItem);
            if (listBoxItem == null) {
                return propertyValuePairs;
            }

            propertyValuePairs.Add("IsSelected", listBoxItem.IsSelected);
            return propertyValuePairs;
        }

        protected override string GetClassNameCore() {
            return "RadListBoxItem";
        }

        protected override string GetHelpTextCore() {
            return "RadListBoxItem";
        }

        protected override string GetItemStatusCore() {
            return PropertyValuePairExtensions.Serialize(GetCustomPropertyValuesCore());
        }

    }
}

#if !WINDOWS_UAP
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers {
    public class RadListBoxAutomationPeer : ItemsControlAutomationPeer, ISelectionProvider, IScrollProvider {
        Dictionary<object, RadListBoxItemAutomationPeer> listBoxItemPeers;

        public RadListBoxAutomationPeer(RadListBox owner) : base(owner) {
            listBoxItemPeers = new Dictionary<object, RadListBoxItemAutomationPeer>();

        }

        internal RadListBox ListBoxOwner {
            get { return (RadListBox)Owner; }
        }
        internal ScrollViewer ListBoxScrollViewer {
            get { return ListBoxOwner.ScrollViewer; }
        }
        public bool IsSelectionRequired {
            get { return false; }
        }


        public bool CanSelectMultiple {
            get { return ((RadListBox)Owner).SelectionBehavior.CanSelectMultiple; }
        }

        protected override AutomationControlType GetAutomationControlTypeCore() {
            return AutomationControlType.List;
        }
        protected override string GetLocalizedControlTypeCore() {
            return "rad listbox";
        }

        public override object GetPattern(PatternInterface patternInterface) {
            if(patternInterface == PatternInterface.Selection ||
                patternInterface == PatternInterface.Scroll) {
                return this;
            }
            return base.GetPattern(patternInterface);
        }

        protected override AutomationOrientation GetOrientationCore() {
            ScrollViewerAutomationPeer peer = FrameworkElementAutomationPeer.CreatePeerForElement(ListBoxOwner.ScrollViewer) as ScrollViewerAutomationPeer;
            if (peer != null) { return peer.GetOrientation(); }
            return base.GetOrientationCore();
        }

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item) {
            RadListBoxItemAutomationPeer peer = new RadListBoxItemAutomationPeer(item, this);
            if (listBoxItemPeers.ContainsKey(item)) {
                listBoxItemPeers.Remove(item);
            }
            listBoxItemPeers.Add(item, peer);
            return peer;
        }

        public IRawElementProviderSimple[] GetSelection() {
            IList selectedItems = ((RadListBox)Owner).SelectedItems;
            List<IRawElementProviderSimple> elementProviderSimpls = new List<IRawElementProviderSimple>();
            foreach (object item in selectedItems) {
                RadListBoxItemAutomationPeer peer = null;
                if (listBoxItemPeers.TryGetValue(item, out peer)) {
                    elementProviderSimpls.Add(ProviderFromPeer(peer));
                } else {
                    elementProviderSimpls.Add(ProviderFromPeer(CreateItemAutomationPeer(item)));
                }
            }

            return elementProviderSimpls.ToArray();
        }
        public double VerticalScrollPercent {
            get {
                if (ListBoxScrollViewer != null && VerticallyScrollable) {
                    return ListBoxScrollViewer.VerticalOffset * 100 / (ListBoxScrollViewer.ExtentHeight - ListBoxScrollViewer.ViewportHeight);
                }
                return -1;
            }
        }

        public double HorizontalScrollPercent {
            get {
                if (ListBoxScrollViewer != null && HorizontallyScrollable) {
                    return ListBoxScrollViewer.HorizontalOffset * 100 / (ListBoxScrollViewer.ExtentWidth - ListBoxScrollViewer.ViewportWidth);
                }
                return -1;
            }
        }

        public double HorizontalViewSize {
            get {
                if (!DoubleUtil.IsZero(ListBoxScrollViewer.ExtentWidth)) {
                    return Math.Min(100, ListBoxScrollViewer.ViewportWidth * 100 / ListBoxScrollViewer.ExtentWidth);
                }
                return 100;
            }
        }

        public double VerticalViewSize {
            get {
                if (!DoubleUtil.IsZero(ListBoxScrollViewer.ExtentHeight)) {
                    return Math.Min(100, ListBoxScrollViewer.ViewportHeight * 100 / ListBoxScrollViewer.ExtentHeight);
                }
                return 100;
            }
        }

        public bool HorizontallyScrollable {
            get {
                return DoubleUtil.GreaterThan(ListBoxScrollViewer.ExtentWidth, ListBoxScrollViewer.ViewportWidth);
            }
        }

        public bool VerticallyScrollable {
            get {
                return DoubleUtil.GreaterThan(ListBoxScrollViewer.ExtentHeight, ListBoxScrollViewer.ViewportHeight);
            }
        }

        public void Scroll(ScrollAmount horizontalAmount, ScrollAmount verticalAmount) {
            if (!IsEnabled()) { throw new ElementNotEnabledException(); }
            bool scrollHorizontal = (horizontalAmount != ScrollAmount.NoAmount);
            bool scrollVertical = (verticalAmount != ScrollAmount.NoAmount);

            if (scrollHorizontal) {
                if (!HorizontallyScrollable) { throw new InvalidOperationException("UIA_OperationCannotBePerformed"); }
            }

            if (scrollVertical) {
                if (!VerticallyScrollable) { throw new InvalidOperationException("UIA_OperationCannotBePerformed"); }
            }

            switch (horizontalAmount) {
                case ScrollAmount.LargeDecrement:
                    ListBoxScrollViewer.PageLeft();
                    break;
                case ScrollAmount.SmallDecrement:
                    ListBoxScrollViewer.LineLeft();
                    break;
                case ScrollAmount.LargeIncrement:
                    ListBoxScrollViewer.PageRight();
                    break;
                case ScrollAmount.SmallIncrement:
                    ListBoxScrollViewer.LineRight();
                    break;
                default:
                    break;
            }
            switch (verticalAmount) {
                case ScrollAmount.LargeDecrement:
                    ListBoxScrollViewer.PageUp();
                    break;
                case ScrollAmount.SmallDecrement:
                    ListBoxScrollViewer.LineUp();
                    break;
                case ScrollAmount.NoAmount:
                    break;
                case ScrollAmount.LargeIncrement:
                    ListBoxScrollViewer.PageDown();
                    break;
                case ScrollAmount.SmallIncrement:
                    ListBoxScrollViewer.LineDown();
                    break;
                default:
                    break;
            }
        }

        public void SetScrollPercent(double horizontalPercent, double verticalPercent) {
            if (!IsEnabled()) { throw new ElementNotEnabledException(); }
            if (horizontalPercent != -1 && !HorizontallyScrollable) { throw new InvalidOperationException("UIA_OperationCannotBePerformed"); }
            if (verticalPercent != -1 && !VerticallyScrollable) { throw new InvalidOperationException("UIA_OperationCannotBePerformed"); }

            if (horizontalPercent >= 0 && horizontalPercent <= 100) {
                ListBoxScrollViewer.ScrollToHorizontalOffset(((ListBoxScrollViewer.ExtentWidth - ListBoxScrollViewer.ViewportWidth) * horizontalPercent) * .01);
            }
            if (verticalPercent >= 0 && verticalPercent <= 100) {
                ListBoxScrollViewer.ScrollToVerticalOffset(((ListBoxScrollViewer.ExtentHeight - ListBoxScrollViewer.ViewportHeight) * verticalPercent) * .01);
            }
        }


        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore() {
            RadListBox listBox = ListBoxOwner;
            List<PropertyValuePair> propertyValuePairs = PropertyValuePairExtensions.ListItemsControlProperties(listBox);

            if (listBox == null) {
                return propertyValuePairs;
            }

            propertyValuePairs.Add("SelectionMode", listBox.SelectionMode);
            propertyValuePairs.Add("SelectedItems", listBox.SelectedItems);
            propertyValuePairs.Add("SelectedIndex", listBox.SelectedIndex);
            propertyValuePairs.Add("SelectedItem", listBox.SelectedItem);
            propertyValuePairs.Add("SelectedValue", listBox.SelectedValue);
            propertyValuePairs.Add("SelectedValuePath", listBox.SelectedValuePath);
            propertyValuePairs.Add("SelectedValueBinding", listBox.SelectedValueBinding);
            propertyValuePairs.Add("TextBinding", listBox.TextBinding);
            propertyValuePairs.Add("Text", listBox.Text);
            propertyValuePairs.Add("TextPath", listBox.TextPath);
            propertyValuePairs.Add("CanAutocompleteSelectItems", listBox.CanAutocompleteSelectItems);
            propertyValuePairs.Add("CanAutocompleteSelectPartialMatches", listBox.CanAutocompleteSelectPartialMatches);
            propertyValuePairs.Add("TextSearchMode", listBox.TextSearchMode);
            propertyValuePairs.Add("CanKeyboardNavigationSelectItems", listBox.CanKeyboardNavigationSelectItems);
            propertyValuePairs.Add("TypedText", listBox.TypedText);
            propertyValuePairs.Add("Command", listBox.Command);
            propertyValuePairs.Add("CommandParameter", listBox.CommandParameter);
            propertyValuePairs.Add("CommandTarget", listBox.CommandTarget);
            return propertyValuePairs;
        }

        protected override string GetClassNameCore() {
            return "RadListBox";
        }

        protected override string GetHelpTextCore() {
            return "RadListBox";
        }

        protected override string GetItemStatusCore() {
            return PropertyValuePairExtensions.Serialize(GetCustomPropertyValuesCore());
        }
    }
}
#endif

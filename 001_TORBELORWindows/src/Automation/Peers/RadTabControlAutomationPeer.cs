//-----------------------------------------------------------------------
// <summary>Defines the RadTabControlAutomationPeer class.</summary>
//-----------------------------------------------------------------------

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls;
using System.Text;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Represents the UI automation implementation of the <see cref="TORBELOR.Windows.Controls.RadTabControl" /> control.
    /// </summary>
    public class RadTabControlAutomationPeer : ItemsControlAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// This cache holds only the tab item peers, not the scroll or drop-down button peers.
        /// GetChildrenCore refills it, and GetSelection searches it, so a selection query made
        /// before the children are first built finds nothing.
        /// </summary>
        private List<AutomationPeer> tabItemsPeers = new List<AutomationPeer>();

        public RadTabControlAutomationPeer(RadTabControl owner)
            : base(owner)
        {
        }

        // ---------------------------------------------------------------------
        // ISelectionProvider methods implementation
        // ---------------------------------------------------------------------

        public IRawElementProviderSimple[] GetSelection()
        {
            // OwnerAsRadTabControl throws when the owner is not a RadTabControl, so this call
            // fails before any cache check in that case.
            object selectedItem = OwnerAsRadTabControl.SelectedItem;

            // There is no selection - return an empty array
            if (selectedItem == null || this.tabItemsPeers == null || this.tabItemsPeers.Count <= 0)
            {
                return new IRawElementProviderSimple[0];
            }

            // The search returns the provider of the first tab peer whose item is the selected
            // item. The comparison is on object references, because both operands are typed
            // object. If no tab peer matches, or the match has no provider, the result is an empty
            // array, never null.
            foreach (var currentTabItemPeer in this.tabItemsPeers)
            {
                var rtiPeer = currentTabItemPeer as RadTabItemAutomationPeer;
                if (rtiPeer != null)
                {
                    // Each tab peer's children cache is reset while scanning, so its children are
                    // rebuilt the next time they are asked for.
                    rtiPeer.ResetChildrenCache();

                    if (rtiPeer.GetItem() == selectedItem)
                    {
                        var selectedItemProvider = this.ProviderFromPeer(rtiPeer);

                        if (selectedItemProvider != null)
                        {
                            return new List<IRawElementProviderSimple>() { selectedItemProvider }.ToArray();
                        }
                    }
                }
            }

            return new IRawElementProviderSimple[0];
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="RadTabControl" /> Owner requires at least one tab page selected at all times.
        /// </summary>
        public bool IsSelectionRequired
        {
            // This always reports true, matching a tab control in which one tab is always
            // selected.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether the Owner can have more than one tab page selected.
        /// </summary>
        public bool CanSelectMultiple
        {
            // At most one tab is reported as selected, which matches GetSelection returning zero
            // or one provider.
            get { return false; }
        }

        // ---------------------------------------------------------------------
        // Overriden methods
        // ---------------------------------------------------------------------

        public override object GetPattern(PatternInterface patternInterface)
        {
            // The Selection pattern is served by this peer itself. Everything else goes to
            // ItemsControlAutomationPeer.
            if (patternInterface == PatternInterface.Selection)
            {
                return this; // since this peer implements ISelectionProvider
            }

            return base.GetPattern(patternInterface);
        }

        // ---------------------------------------------------------------------
        // Helper methods
        // ---------------------------------------------------------------------

        internal void RaiseSelectionPropertyChanged(int oldValue, int newValue)
        {
            // The old and new values are passed as ints, so listeners see selection indices on the
            // SelectionProperty change, not item providers.
            this.RaisePropertyChangedEvent(SelectionPatternIdentifiers.SelectionProperty, oldValue, newValue);
        }

        private RadTabControl OwnerAsRadTabControl
        {
            get
            {
                // Every member that reads the owner through this property throws
                // InvalidOperationException for a non-RadTabControl owner, instead of returning a
                // default.
                var owner = this.Owner as RadTabControl;
                if (owner == null)
                {
                    throw new InvalidOperationException("The Owner have to be RadTabControl");
                }

                return owner;
            }
        }

        // ---------------------------------------------------------------------
        // virtual methods in ItemsControlAutomationPeer class
        // ---------------------------------------------------------------------

        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // A tab peer gets both the item and this control peer. A null item gets no peer.
            if (item != null)
            {
                return new RadTabItemAutomationPeer(item, this);
            }

            return null;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Tab;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>Returns the class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadTabControl).Name;
        }

        /// <summary>
        /// Gets the clickable point. Utilized when the click method is invoked.
        /// </summary>
        /// <returns>Returns the point where the click will occur.</returns>
        protected override Point GetClickablePointCore()
        {
            // A NaN point is the UI Automation convention for "no clickable point", so clients do
            // not click the control body itself.
            return new Point(double.NaN, double.NaN);
        }

        protected override List<AutomationPeer> GetChildrenCore()
        {
            // The base children are cached before the buttons are added. A null result becomes an
            // empty list, so the cache is never null after this call.
            this.tabItemsPeers = base.GetChildrenCore() ?? new List<AutomationPeer>();

            // The children are returned in order: the tab peers first, then the left scroll, right
            // scroll and drop-down button peers, each one only if the element exists and a peer
            // can be created for it.
            var retVal = new List<AutomationPeer>();
            retVal.AddRange(this.tabItemsPeers);

            var leftScrollButton = this.OwnerAsRadTabControl.LeftScrollButton as ButtonBase;

            if (leftScrollButton != null)
            {
                var leftScrollButtonAutomationPeer = UIElementAutomationPeer.CreatePeerForElement((UIElement)leftScrollButton);

                if (leftScrollButtonAutomationPeer != null)
                {
                    retVal.Add(leftScrollButtonAutomationPeer);
                }
            }

            var rightScrollButton = this.OwnerAsRadTabControl.RightScrollButton as ButtonBase;

            if (rightScrollButton != null)
            {
                var rightScrollButtonAutomationPeer = UIElementAutomationPeer.CreatePeerForElement((UIElement)rightScrollButton);

                if (rightScrollButtonAutomationPeer != null)
                {
                    retVal.Add(rightScrollButtonAutomationPeer);
                }
            }

            var dropDownButton = this.OwnerAsRadTabControl.DropDownButton as ToggleButton;

            if (dropDownButton != null)
            {
                var dropDownButtonAutomationPeer = UIElementAutomationPeer.CreatePeerForElement((UIElement)dropDownButton);

                if (dropDownButtonAutomationPeer != null)
                {
                    retVal.Add(dropDownButtonAutomationPeer);
                }
            }

            // The loop below forces the generation of the AutomationPeers
            // for all children that are TabItems too.
            foreach (var tiaPeer in this.tabItemsPeers.OfType<RadTabItemAutomationPeer>())
            {
                tiaPeer.GetChildren();

                // Note that once we have the children, we need to "reset" their
                // children cache, since they are not yet ready.
                tiaPeer.ResetChildrenCache();
            }

            return retVal;
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>Returns the help text.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadTabControl).Name;
        }

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>Returns the item status.</returns>
        protected override string GetItemStatusCore()
        {
            // Unlike other members, this uses a plain as cast, so a wrong owner type yields an
            // empty status instead of an exception.
            var owner = this.Owner as RadTabControl;

            if (owner == null)
            {
                return string.Empty;
            }

            // The status has eleven "!#"-terminated fields in a fixed order, followed by the base
            // control status. Null objects give empty fields, so the field count stays stable. For
            // example, SelectedIndex 2 writes "2!#" as the fifth field.
            var itemStatus = new StringBuilder();
            
            itemStatus.Append(string.Format("{0}!#", owner.HeaderBackground == null ? string.Empty : owner.HeaderBackground.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.SelectedContent == null ? string.Empty : owner.SelectedContent.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.AdditionalContent == null ? string.Empty : owner.AdditionalContent.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.SelectedItem == null ? string.Empty : owner.SelectedItem.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.SelectedIndex.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.SelectedItemRemoveBehaviour.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.ReorderTabRows.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.IsContentPreserved.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.AllowDragReorder.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.AllowDragOverTab.ToString()));
            itemStatus.Append(string.Format("{0}!#", owner.PropagateItemDataContextToContent.ToString()));

            itemStatus.Append(owner.GetBaseControlItemStatus());

            return itemStatus.ToString();
        }
    }
}

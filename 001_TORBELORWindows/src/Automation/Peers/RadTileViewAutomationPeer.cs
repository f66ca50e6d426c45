/*
 * Exposes a tile layout to UI Automation as an items control with the Selection pattern. Each item
 * gets a RadTileViewItemAutomationPeer, which is cached per item in tileViewItemPeers.
 * GetSelection maps the control's SelectedItems to providers, reusing a cached peer where one
 * exists and otherwise creating and caching one. The name falls back from the control's Name to
 * its type name. The item status reports layout, drag, maximize and selection settings as a
 * '!#'-separated string.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadTileViewAutomationPeer : ItemsControlAutomationPeer, ISelectionProvider
    {
        /// <summary>
        /// Maps each item to the last peer created for it, so GetSelection can return the same
        /// provider that the children list uses. Items are matched by equality, so equal items
        /// share one entry.
        /// </summary>
        private Dictionary<object, RadTileViewItemAutomationPeer> tileViewItemPeers;

        /// <summary>
        /// Multiple selection needs selection to be enabled and a mode other than Single. When
        /// selection is disabled this is false, whatever the mode.
        /// </summary>
        public bool CanSelectMultiple
        {
            get
            {
                RadTileView ownerAs = Owner as RadTileView;
                return ownerAs.IsSelectionEnabled && ownerAs.SelectionMode != SelectionMode.Single;
            }
        }

        /// <summary>
        /// Clients may clear the selection entirely, because nothing requires one tile to stay
        /// selected.
        /// </summary>
        public bool IsSelectionRequired
        {
            get
            {
                return false;
            }
        }

        internal RadTileView TileViewOwner
        {
            get { return (RadTileView)this.Owner; }
        }

        public RadTileViewAutomationPeer(RadTileView owner)
            : base(owner)
        {
            this.tileViewItemPeers = new Dictionary<object, RadTileViewItemAutomationPeer>();
        }

        /// <summary>
        /// Returns an empty array when nothing is selected, and the order follows SelectedItems.
        /// The creation branch also fills the cache through CreateItemAutomationPeer, so a later
        /// call reuses that peer.
        /// </summary>
        public IRawElementProviderSimple[] GetSelection()
        {
            IList selectedItems = ((Controls.Primitives.ItemsControlSelector)this.Owner).SelectedItems;
            List<IRawElementProviderSimple> itemPeers = new List<IRawElementProviderSimple>();

            foreach (object item in selectedItems)
            {
                RadTileViewItemAutomationPeer itemPeer = null;
                if (this.tileViewItemPeers.TryGetValue(item, out itemPeer))
                {
                    itemPeers.Add(ProviderFromPeer(itemPeer));
                }
                else
                {
                    itemPeers.Add(ProviderFromPeer(CreateItemAutomationPeer(item)));
                }
            }

            return itemPeers.ToArray();
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadTileView).Name;
        }

        /// <summary>
        /// An empty Name falls back to the type name from GetHelpTextCore, so an existing owner
        /// always yields a non-empty name.
        /// </summary>
        protected override string GetNameCore()
        {
            RadTileView owner = (RadTileView)this.Owner;
            if (owner == null)
            {
                return string.Empty;
            }

            if (!string.IsNullOrEmpty(owner.Name))
            {
                return owner.Name;
            }
            else
            {
                return this.GetHelpTextCore();
            }
        }

        /// <summary>
        /// Always builds a fresh peer and overwrites any cached one for the item, so the cache
        /// holds the newest peer the base class asked for.
        /// </summary>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            RadTileViewItemAutomationPeer tileViewItemAutomationPeer = new RadTileViewItemAutomationPeer(item, this);
            if (this.tileViewItemPeers.ContainsKey(item))
            {
                this.tileViewItemPeers[item] = tileViewItemAutomationPeer;
            }
            else
            {
                this.tileViewItemPeers.Add(item, tileViewItemAutomationPeer);
            }
            return tileViewItemAutomationPeer;

        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadTileView).Name;
        }

        /// <summary>
        /// Each field ends with '!#' and is read by position. A null SelectedItem or MaximizedItem
        /// is written as an empty field. For example, a virtualizing view with item dragging
        /// disabled starts 'True!#False!#'. The base control status follows the last field.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            RadTileView tileView = this.Owner as RadTileView;
            if (tileView == null)
            {
                return string.Empty;
            }

            StringBuilder itemStatus = new StringBuilder();
            itemStatus.Append(string.Format("{0}!#", tileView.IsVirtualizing.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.IsItemDraggingEnabled.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.IsItemsAnimationEnabled.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.IsDockingEnabled.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.IsAutoScrollingEnabled.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.IsSelectionEnabled.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.IsItemsSizeInPercentages.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.PreservePositionWhenMaximized.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.SelectedIndex.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MaxColumns.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MaxRows.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.ColumnsCount.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.RowsCount.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.SelectedItem == null ? string.Empty : tileView.SelectedItem.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MaximizedItem == null ? string.Empty : tileView.MaximizedItem.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MinimizedColumnWidth.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MinimizedRowHeight.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MinimizedItemsPosition.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.MaximizeMode.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.TileStateChangeTrigger.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.RowHeight.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.ColumnWidth.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.DragMode.ToString()));
            itemStatus.Append(string.Format("{0}!#", tileView.SelectionMode.ToString()));
            itemStatus.Append(AutomationExtensions.GetBaseControlItemStatus(tileView));
            return itemStatus.ToString();
        }
    }
}

/*
 * Represents one tile to UI Automation. It offers the SelectionItem pattern to change the tile
 * view's selection and the Toggle pattern to maximize or restore the tile. Every operation reaches
 * the tile view through the parent RadTileViewAutomationPeer, so the peer must be created with
 * that peer as its container. Item may be a data object or a RadTileViewItem. Selection and
 * maximize state are compared against the item itself, while the status string reads the generated
 * container.
 */
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Text;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadTileViewItemAutomationPeer : ItemAutomationPeer, ISelectionItemProvider, IToggleProvider
    {
        #region ISelectionItemProvider

        /// <summary>
        /// True only when the tile view exists and its SelectedItems holds this exact item.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return ((this.TileView != null)
                    && this.TileView.SelectedItems.Contains(this.Item));
            }
        }

        /// <summary>
        /// Maps the maximize state to a toggle state. It is On when this item equals MaximizedItem
        /// and Off otherwise, including when no tile is maximized. It is Indeterminate when the
        /// view or the item is missing.
        /// </summary>
        public ToggleState ToggleState
        {
            get
            {
                if (TileView == null || Item == null)
                {
                    return ToggleState.Indeterminate;
                }

                if (!this.Item.Equals(TileView.MaximizedItem))
                {
                    return ToggleState.Off;
                }
                else
                {
                    return ToggleState.On;
                }
            }
        }
        #endregion
        #region IRawElementProviderSimple

        /// <summary>
        /// Returns the provider of the parent tile view peer, so clients can move from a tile to
        /// its selection container.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                return ProviderFromPeer(ItemsControlAutomationPeer);
            }
        }

        #endregion

        /// <summary>
        /// Gets the owner as a RadTileView.
        /// </summary>
        private RadTileView TileView
        {
            // Casts the container peer, which requires this peer to have been created by a
            // RadTileViewAutomationPeer.
            get { return ((RadTileViewAutomationPeer)this.ItemsControlAutomationPeer).TileViewOwner; }
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="RadTileViewItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="peer">The peer.</param>
        public RadTileViewItemAutomationPeer(object owner, ItemsControlAutomationPeer peer)
            : base(owner, peer)
        {
        }

        #region ISelectionItemProvider

        /// <summary>
        /// One object serves both the SelectionItem and Toggle patterns. Other patterns fall
        /// through to the base item peer.
        /// </summary>
        public override object GetPattern(PatternInterface patternInterface)
        {
            if (patternInterface == PatternInterface.SelectionItem ||
                patternInterface == PatternInterface.Toggle)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Adds the item to the current selection.
        /// </summary>
        public void AddToSelection()
        {
            // The containment check keeps the same item from being added to SelectedItems twice.
            if (this.TileView == null ||
                this.TileView.SelectedItems.Contains(this.Item))
            {
                return;
            }

            this.TileView.SelectedItems.Add(this.Item);
        }

        /// <summary>
        /// Removes the item from the current selection.
        /// </summary>
        public void RemoveFromSelection()
        {
            if (this.TileView == null)
            {
                return;
            }

            this.TileView.SelectedItems.Remove(this.Item);
        }

        /// <summary>
        /// Deselects any selected items and then selects the current element.
        /// </summary>
        public void Select()
        {
            if (this.TileView == null)
            {
                return;
            }
            // Clearing first makes this a single selection even in multi-select modes. For
            // example, with tiles A and B selected, selecting C leaves only C selected.
            this.TileView.SelectedItems.Clear();
            this.TileView.SelectedItems.Add(this.Item);
        }
        /// <summary>
        /// Toggles this instance.
        /// </summary>
        public void Toggle()
        {
            if (TileView == null || Item == null)
            {
                return;
            }

            // Toggling the maximized tile restores the layout by clearing MaximizedItem. Toggling
            // any other tile makes it the maximized one, replacing whichever tile was maximized
            // before.
            if (this.Item.Equals(TileView.MaximizedItem))
            {
                TileView.MaximizedItem = null;
            }
            else
            {
                TileView.MaximizedItem = this.Item;
            }
        }
        #endregion

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadTileViewItem).Name;
        }
        /// <summary>
        /// The name of a data item is its ToString text. For a RadTileViewItem the order is its
        /// Name, then its Header text, then the base name.
        /// </summary>
        protected override string GetNameCore()
        {
            RadTileViewItem tileViewItem = Item as RadTileViewItem;
            if (tileViewItem == null)
            {
                if (Item == null)
                {
                    return string.Empty;
                }
                return Item.ToString();
            }

            if (!string.IsNullOrEmpty(tileViewItem.Name))
            {
                return tileViewItem.Name;
            }
            else if (tileViewItem.Header != null)
            {
                return tileViewItem.Header.ToString();
            }
            else
            {
            return base.GetNameCore();
        }
        }
        protected override string GetHelpTextCore()
        {
            return typeof(RadTileViewItem).Name;
        }



        protected override string GetItemStatusCore()
        {
            // Item is mapped to its generated container. A tile with no container, such as one not
            // yet realized, reports an empty status.
            RadTileViewItem item = TileView.ItemContainerGenerator.ContainerFromItem(this.Item) as RadTileViewItem;
            if (item == null)
            {
                return string.Empty;
            }

            // Fields end with '!#' in a fixed order for positional parsing. Null content or header
            // is written as an empty field, and the base control status follows.
            StringBuilder itemStatus = new StringBuilder();
            itemStatus.Append(string.Format("{0}!#", item.MinimizedHeight.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.MinimizedWidth.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.RestoredWidth.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.RestoredHeight.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.Position.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.IsSelected.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.TileState.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.Content == null ? string.Empty : item.Content.ToString()));
            itemStatus.Append(string.Format("{0}!#", item.Header == null ? string.Empty : item.Header.ToString()));
            itemStatus.Append(AutomationExtensions.GetBaseControlItemStatus(item));
            return itemStatus.ToString();
        }
    }
}

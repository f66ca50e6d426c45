/*
 * Automation peer that presents a Tile as a selectable list item. Selection calls only set the
 * tile's IsSelected flag. The selection container is the peer of the ItemsControl that generated
 * the tile. Item status is a "!#"-separated string of tile fields followed by the control's base
 * status. Every member returns a neutral value (false, null or an empty string) when the owner is
 * not a Tile.
 */
using System.Linq;
using System.Text;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers {
    public class TileAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider {

        #region Ctor
        public TileAutomationPeer(Tile owner) : base(owner) { }

        #endregion

        #region ISelectionItemProvider Members

        public bool IsSelected {
            get { return OwningTile != null && OwningTile.IsSelected; }
        }

        public IRawElementProviderSimple SelectionContainer {
            get {
                // ItemsControlFromItemContainer returns null when the tile is not a generated item
                // container, so a stand-alone tile reports no container.
                System.Windows.Controls.ItemsControl parent = OwningTile != null ? System.Windows.Controls.ItemsControl.ItemsControlFromItemContainer(OwningTile) : null;
                if (parent == null)
                    return null;
                AutomationPeer peer = CreatePeerForElement(parent);
                return peer != null ? ProviderFromPeer(peer) : null;
            }
        }

        #endregion

        #region Internal Properties

        internal Tile OwningTile {
            get { return Owner as Tile; }
        }
        #endregion

        #region Protected Methods

        protected override AutomationControlType GetAutomationControlTypeCore() {
            return AutomationControlType.ListItem;
        }

        protected override string GetClassNameCore() {
            return typeof(Tile).Name;
        }

        protected override string GetHelpTextCore() {
            return typeof(Tile).Name;
        }

        protected override string GetAutomationIdCore() {
            // A cached id wins. Otherwise the id is "Tile" plus the content's text, e.g. content
            // "Mail" gives "TileMail", and null content gives just "Tile".
            if (OwningTile != null && !string.IsNullOrEmpty(OwningTile.CachedAutomationId))
                return OwningTile.CachedAutomationId;
            else if (OwningTile != null)
                return string.Format("Tile{0}", OwningTile.Content);
            return string.Empty;
        }

        protected override string GetItemStatusCore() {
            if (OwningTile != null) {
                StringBuilder builder = new StringBuilder();
                // The order is fixed: Content, DisplayIndex, IsSelected and TileType, each
                // followed by "!#", then the base status. Null values become empty fields.
                builder.Append(string.Format("{0}!#", OwningTile.Content != null ? OwningTile.Content.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", OwningTile.DisplayIndex != null ? OwningTile.DisplayIndex.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", OwningTile.IsSelected.ToString()));
                builder.Append(string.Format("{0}!#", OwningTile.TileType.ToString()));
                builder.Append(OwningTile.GetBaseControlItemStatus());
                return builder.ToString();
            }
            return string.Empty;
        }
        #endregion

        #region Public Method

        public override object GetPattern(System.Windows.Automation.Peers.PatternInterface patternInterface) {
            // Only SelectionItem is served here; the type does not implement ScrollItem.
            if (patternInterface == PatternInterface.SelectionItem)
                return this;
            return base.GetPattern(patternInterface);
        }
        #endregion

        #region ISelectionItemProvider Members

        public void AddToSelection() {
            if (OwningTile != null)
                OwningTile.IsSelected = true;
        }

        public void RemoveFromSelection() {
            if (OwningTile != null)
                OwningTile.IsSelected = false;
        }

        /// <summary>
        /// Select does the same as AddToSelection. It does not clear other tiles itself.
        /// </summary>
        public void Select() {
            if (OwningTile != null)
                OwningTile.IsSelected = true;
        }

        #endregion

    }
}

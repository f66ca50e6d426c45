/*
 * Automation peer that presents a RadTileList as a list. Only its Tile descendants are exposed as
 * children, each through the peer CreatePeerForElement returns for it. Item status is a flat
 * string, not XML: selected tile-list fields, each followed by "!#", then the control's base
 * status. Every override except GetNameCore checks the owner for null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers {
    public class RadTileListAutomationPeer : FrameworkElementAutomationPeer {

        #region Ctor

        public RadTileListAutomationPeer(RadTileList owner) : base(owner) { }
        #endregion

        #region Internal Properties

        internal RadTileList OwningTileList {
            get { return Owner as RadTileList; }
        }
        #endregion

        #region Protected Methods

        protected override AutomationControlType GetAutomationControlTypeCore() {
            return AutomationControlType.List;
        }

        protected override string GetClassNameCore() {
            return typeof(RadTileList).Name;
        }
        protected override string GetNameCore() {
            return (Owner as RadTileList).Name;
        }

        protected override string GetHelpTextCore() {
            return typeof(RadTileList).Name;
        }

        /// <summary>
        /// Children are the Control descendants found by ChildrenOfType, filtered to Tile. A tile
        /// list with no owner reports no children.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore() {
            if (OwningTileList == null)
                return new List<AutomationPeer>();
            return OwningTileList.ChildrenOfType<Control>().Where(child => child is Tile).Select(child => CreatePeerForElement(child)).ToList();
        }
        /// <summary>
        /// The field order is fixed, so consumers that split on "!#" depend on it. For example,
        /// CanUserSelect true, no background, SelectedIndex -1 and no selected item begin
        /// "True!#!#-1!#!#", followed by TilePlaceHolderSide and the base status. Null objects
        /// become empty fields.
        /// </summary>
        protected override string GetItemStatusCore() {
            if (OwningTileList != null) {
                StringBuilder builder = new StringBuilder();
                builder.Append(string.Format("{0}!#", OwningTileList.CanUserSelect.ToString()));
                builder.Append(string.Format("{0}!#", OwningTileList.PanoramaBackground != null ? OwningTileList.PanoramaBackground.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", OwningTileList.SelectedIndex.ToString()));
                builder.Append(string.Format("{0}!#", OwningTileList.SelectedItem != null ? OwningTileList.SelectedItem.ToString() : string.Empty));
                builder.Append(string.Format("{0}!#", OwningTileList.TilePlaceHolderSide.ToString()));
                builder.Append(OwningTileList.GetBaseControlItemStatus());
                return builder.ToString();
            }
            return string.Empty;
        }
        #endregion

    }
}

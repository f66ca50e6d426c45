/*
 * Represents one page of a RadBook to UI Automation; the book's peer creates one of these for each
 * item. The name comes from the item itself, while the status string is built from the page's
 * generated container, found through the parent book peer's owner and its ItemContainerGenerator.
 * A page with no generated container reports an empty status.
 */
using TORBELOR.Windows.Controls;
using System;
using System.Text;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadBookItemAutomationPeer : ItemAutomationPeer
    {
        #region Properties

        private RadBook Book
        {
            get
            {
                // Reaches the book through the parent items-control peer, which must be a
                // RadBookAutomationPeer whose owner is a RadBook.
                return (this.ItemsControlAutomationPeer as RadBookAutomationPeer).Owner as RadBook;
            }
        }

        #endregion Properties

        #region Constructors

        public RadBookItemAutomationPeer(object owner, ItemsControlAutomationPeer peer)
            : base(owner, peer)
        { }

        #endregion Constructors

        #region Methods

        public override object GetPattern(PatternInterface patternInterface)
        {
            return base.GetPattern(patternInterface);
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadBookItem).Name;
        }

        protected override string GetNameCore()
        {
            RadBookItem item = this.Item as RadBookItem;

            if (item == null)
            {
                // Items that are not RadBookItem instances, such as plain data objects, are named
                // by their ToString text, and a null item gets an empty name.
                return this.Item == null ? String.Empty : this.Item.ToString();
            }

            if (!string.IsNullOrEmpty(item.Name))
            {
                return item.Name;
            }
            else
            {
                // A RadBookItem without a Name is named after its type.
                return GetHelpTextCore();
            }
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadBookItem).Name;
        }

        protected override string GetItemStatusCore()
        {
            // Looks up the generated container instead of using the item directly, so data-bound
            // items still report their page settings; ContainerFromItem gives null when no
            // container exists for the item, and the status is then empty.
            RadBookItem item = this.Book.ItemContainerGenerator.ContainerFromItem(this.Item) as RadBookItem;

            if (item == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // Order: content text, IsHardPaper, Position and Index, each ended by "!#", then the
            // base status; null content leaves an empty first field, so the string starts with
            // "!#".
            sb.Append(string.Format("{0}!#", item.Content == null ? string.Empty : item.Content.ToString()));
            sb.Append(string.Format("{0}!#", item.IsHardPaper.ToString()));
            sb.Append(string.Format("{0}!#", item.Position.ToString()));
            sb.Append(string.Format("{0}!#", item.Index.ToString()));
            sb.Append(item.GetBaseControlItemStatus());

            return sb.ToString();
        }

        #endregion Methods
    }
}

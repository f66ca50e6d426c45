/*
 * Presents a RadBook to automation tools as a custom control whose items each get their own item
 * peer, and reports its paging settings as one delimited status string. The name falls back to the
 * type name when the book has no Name, and the help text and class name are that type name too.
 * The status string lists fixed fields in a fixed order, each followed by the "!#" separator, and
 * ends with the control's base status.
 */
using System;
using System.Text;
using TORBELOR.Windows.Controls;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes RadBook types to UI Automation.
    /// </summary>
    public class RadBookAutomationPeer : ItemsControlAutomationPeer
    {
        #region Fields

        /// <summary>
        /// Typed copy of the owner, set once in the constructor, so the name and status code need
        /// no cast.
        /// </summary>
        private RadBook ownerBook;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadBookAutomationPeer class.
        /// </summary>
        /// <param name="owner">The RadBook instance that is associated with this <see cref="RadBookAutomationPeer"/>.</param>
        public RadBookAutomationPeer(RadBook owner)
            : base(owner)
        {
            this.ownerBook = owner;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the <see cref="AutomationControlType"/> for the peer.
        /// </summary>
        /// <returns>Returns <see cref="AutomationControlType.Custom"/>.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return typeof(RadBook).Name;
        }

        protected override string GetNameCore()
        {
            if (!String.IsNullOrEmpty(this.ownerBook.Name))
            {
                return this.ownerBook.Name;
            }
            else
            {
                // An unnamed book is named after its type, so two unnamed books both report the
                // name "RadBook".
                return GetHelpTextCore();
            }
        }

        /// <summary>
        /// Returns the <see cref="RadBookItemAutomationPeer"/> for the provided item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The <see cref="RadBookItemAutomationPeer"/>.</returns>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            // Each data item gets a RadBookItemAutomationPeer tied to this peer, which that item
            // peer later uses to reach the book and its item container generator.
            return new RadBookItemAutomationPeer(item, this);
        }

        /// <summary>
        /// Gets the string that describes the functionality of the element that is associated with the UI Automation peer.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return typeof(RadBook).Name;
        }

        /// <summary>
        /// Gets the current property values of the RadBook, separated by "!#".
        /// </summary>
        /// <returns>The property values of the RadBook.</returns>
        protected override string GetItemStatusCore()
        {
            if (this.ownerBook == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // Field order is the format: IsVirtualizing, IsKeyboardNavigationEnabled,
            // FoldHintPosition, FirstPagePosition, PageFlipMode, HardPages, RightPageIndex, then
            // the base status; for example a book whose right page index is 4 has "4!#" just
            // before the base part, and reordering or inserting a field moves every later value to
            // a new position.
            sb.Append(string.Format("{0}!#", this.ownerBook.IsVirtualizing.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBook.IsKeyboardNavigationEnabled.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBook.FoldHintPosition.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBook.FirstPagePosition.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBook.PageFlipMode.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBook.HardPages.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBook.RightPageIndex.ToString()));
            // The base status gets no separator after it, so it always ends the string.
            sb.Append(this.ownerBook.GetBaseControlItemStatus());

            return sb.ToString();
        }
        #endregion Methods
    }
}

//-----------------------------------------------------------------------
// <summary>
// Defines the CarouselItemAutomationPeer class.
// </summary>
//-----------------------------------------------------------------------
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using TORBELOR.Windows.Controls;
using System.Text;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="TORBELOR.Windows.Controls.CarouselItem" /> types to UI 
    /// Automation .
    /// </summary>
    public class CarouselItemAutomationPeer : FrameworkElementAutomationPeer, ISelectionItemProvider
    {
        /// <summary>
        /// IsSelected reads straight through to the owning item, so a peer whose owner is not a
        /// CarouselItem reports false instead of throwing.
        /// </summary>
        public bool IsSelected
        {
            get { return this.OwningCarouselItem != null && this.OwningCarouselItem.IsSelected; }
        }

        /// <summary>
        /// The parent carousel's peer is looked up again on every read through CreatePeerForElement
        /// and then wrapped as a provider. The result is null when the item has no parent carousel
        /// or no peer can be made for it.
        /// </summary>
        public IRawElementProviderSimple SelectionContainer
        {
            get
            {
                if (this.OwningCarouselItem == null || this.OwningCarouselItem.ParentCarousel == null) return null;
                AutomationPeer peer = FrameworkElementAutomationPeer.CreatePeerForElement(this.OwningCarouselItem.ParentCarousel);
                return peer != null ? this.ProviderFromPeer(peer) : null;
            }
        }

        /// <summary>
        /// The owner is cast with as, so the value is null for any other owner type, and each
        /// member below checks for that before use.
        /// </summary>
        internal CarouselItem OwningCarouselItem
        {
            get { return this.Owner as CarouselItem; }
        }

        public CarouselItemAutomationPeer(CarouselItem owner)
            : base(owner)
        {
        }

        public override object GetPattern(PatternInterface patternInterface)
        {
            switch (patternInterface)
            {
                // The SelectionItem pattern is served by this peer itself. Every other pattern is
                // left to the base class.
                case PatternInterface.SelectionItem:
                    return this;
            }
            return base.GetPattern(patternInterface);
        }

        #region ISelectionItemProvider Members

        /// <summary>
        /// AddToSelection and Select do the same thing: they set IsSelected to true on this item
        /// only. Neither method touches other items directly.
        /// </summary>
        public void AddToSelection()
        {
            if (this.OwningCarouselItem == null) return;

            this.OwningCarouselItem.IsSelected = true;
        }

        /// <summary>
        /// This only clears the item's own flag, and it does nothing when the owner is missing.
        /// </summary>
        public void RemoveFromSelection()
        {
            if (this.OwningCarouselItem == null) return;

            this.OwningCarouselItem.IsSelected = false;
        }

        public void Select()
        {
            if (this.OwningCarouselItem == null) return;

            this.OwningCarouselItem.IsSelected = true;
        }

        #endregion

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ListItem;
        }

        protected override string GetClassNameCore()
        {
            return typeof(CarouselItem).Name;
        }

        protected override string GetHelpTextCore()
        {
            return typeof(CarouselItem).Name;
        }

        protected override string GetAutomationIdCore()
        {
            // The id is chosen in order. A cached id wins. Otherwise an item inside a carousel
            // gets "CarouselItem_" plus its DataContext, so DataContext 3 gives "CarouselItem_3"
            // and a null DataContext gives "CarouselItem_". An item with neither gets an empty
            // string.
            if (this.OwningCarouselItem != null && !string.IsNullOrEmpty(this.OwningCarouselItem.CachedAutomationId))
            {
                return this.OwningCarouselItem.CachedAutomationId;
            }

            if (this.OwningCarouselItem != null && this.OwningCarouselItem.ParentCarousel != null)
            {
                return string.Format("CarouselItem_{0}", this.OwningCarouselItem.DataContext);
            }

            return string.Empty;
        }

        protected override string GetItemStatusCore()
        {
            if (this.OwningCarouselItem == null)
            {
                return string.Empty;
            }

            // The status is a run of fields, each ending in "!#", in a fixed order: IsCurrent,
            // IsSelected, the Item text, then the base control status. For example, a current,
            // unselected item whose Item prints as "Red" starts with "True!#False!#Red!#". A
            // reader that splits on "!#" depends on this order.
            var itemStatus = new StringBuilder();
            
            itemStatus.Append(string.Format("{0}!#", this.OwningCarouselItem.IsCurrent.ToString()));
            itemStatus.Append(string.Format("{0}!#", this.OwningCarouselItem.IsSelected.ToString()));
            itemStatus.Append(string.Format("{0}!#", this.OwningCarouselItem.Item != null ? this.OwningCarouselItem.Item.ToString() : string.Empty));

            itemStatus.Append(this.OwningCarouselItem.GetBaseControlItemStatus());

            return itemStatus.ToString();
        }
    }
}

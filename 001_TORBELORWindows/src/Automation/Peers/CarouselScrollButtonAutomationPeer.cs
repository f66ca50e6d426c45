//-----------------------------------------------------------------------
// <summary>
// Defines the CarouselScrollButtonAutomationPeer class.
// </summary>
//-----------------------------------------------------------------------
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.Carousel;
using System.Text;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="TORBELOR.Windows.Controls.Carousel.CarouselScrollButton" /> types to UI 
    /// Automation .
    /// </summary>
    public class CarouselScrollButtonAutomationPeer : ButtonBaseAutomationPeer, IInvokeProvider
    {
        /// <summary>
        /// The owner is cast with as, so the value is null for any other owner type, and Invoke,
        /// GetNameCore and GetItemStatusCore guard against it.
        /// </summary>
        internal CarouselScrollButton OwningCarouselScrollButton
        {
            get { return this.Owner as CarouselScrollButton; }
        }

        public CarouselScrollButtonAutomationPeer(CarouselScrollButton owner)
            : base(owner)
        {
        }

        #region Pattern Interfaces

        public override object GetPattern(PatternInterface patternInterface)
        {
            // This peer serves the Invoke pattern itself. Other patterns go to
            // ButtonBaseAutomationPeer.
            if (patternInterface == PatternInterface.Invoke)
                return this;

            return base.GetPattern(patternInterface);
        }

        #endregion // Pattern Interfaces

        #region Invoke

        public void Invoke()
        {
            // Invoke runs the button's Command with a null parameter instead of raising a click.
            // When the owner is missing it does nothing.
            if (this.OwningCarouselScrollButton == null) return;
            this.OwningCarouselScrollButton.Command.Execute(null);
        }

        #endregion // Invoke

        #region Base class overrides

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Button;
        }

        protected override string GetHelpTextCore()
        {
            return typeof(CarouselScrollButton).Name;
        }

        protected override string GetClassNameCore()
        {
            return typeof(CarouselScrollButton).Name;
        }

        protected override string GetNameCore()
        {
            // The automation name is the element's Name. Without an owner it is an empty string.
            if (this.OwningCarouselScrollButton != null)
            {
                return this.OwningCarouselScrollButton.Name;
            }
            return string.Empty;
        }

        protected override string GetItemStatusCore()
        {
            if (this.OwningCarouselScrollButton == null)
            {
                return string.Empty;
            }

            // The status is the CarouselScrollButtonType enum name followed by "!#", then the base
            // control status. A type value named Left would start the string with "Left!#".
            var itemStatus = new StringBuilder();
            
            itemStatus.Append(string.Format("{0}!#", this.OwningCarouselScrollButton.CarouselScrollButtonType.ToString()));

            itemStatus.Append(this.OwningCarouselScrollButton.GetBaseControlItemStatus());

            return itemStatus.ToString();
        }

        #endregion // Base class overrides
    }
}

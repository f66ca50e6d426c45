using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadSplitButtonAutomationPeer : TORBELOR.Windows.Controls.Buttons.RadSplitButtonAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadSplitButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadSplitButton"/>.</param>
        public RadSplitButtonAutomationPeer(RadSplitButton owner)
            : base(owner)
        {
        }
    }
}

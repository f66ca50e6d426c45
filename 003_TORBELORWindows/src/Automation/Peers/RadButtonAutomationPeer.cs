using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadButtonAutomationPeer : TORBELOR.Windows.Controls.Buttons.RadButtonAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadButton"/>.</param>
        public RadButtonAutomationPeer(RadButton owner)
            : base(owner)
        {
        }
    }
}

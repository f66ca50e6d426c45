using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadToggleButtonAutomationPeer : TORBELOR.Windows.Controls.Buttons.RadToggleButtonAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadToggleButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadToggleButton"/>.</param>
        public RadToggleButtonAutomationPeer(RadToggleButton owner)
            : base(owner)
        {
        }
    }
}

using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadRadioButtonAutomationPeer : TORBELOR.Windows.Controls.Buttons.RadRadioButtonAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadRadioButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadRadioButton"/>.</param>
        public RadRadioButtonAutomationPeer(RadRadioButton owner)
            : base(owner)
        {
        }
    }
}

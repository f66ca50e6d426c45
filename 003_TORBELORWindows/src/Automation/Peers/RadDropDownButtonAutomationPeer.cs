using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadDropDownButtonAutomationPeer : TORBELOR.Windows.Controls.Buttons.RadDropDownButtonAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadDropDownButtonAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadDropDownButton"/>.</param>
        public RadDropDownButtonAutomationPeer(RadDropDownButton owner)
            : base(owner)
        {
        }
    }
}

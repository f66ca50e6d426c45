using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base of the RadMenu automation peer in TORBELOR.Windows.Automation.Peers.
    /// </summary>
    public class RadMenuAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadMenuAutomationPeer(RadMenu owner)
            : base(owner)
        {
        }
    }
}

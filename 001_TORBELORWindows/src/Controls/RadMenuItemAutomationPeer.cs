using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base of the RadMenuItem automation peer in TORBELOR.Windows.Automation.Peers.
    /// </summary>
    public class RadMenuItemAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadMenuItemAutomationPeer(RadMenuItem owner)
            : base(owner)
        {
        }
    }
}

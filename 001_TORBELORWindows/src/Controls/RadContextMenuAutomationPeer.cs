using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base of the RadContextMenu automation peer in TORBELOR.Windows.Automation.Peers.
    /// </summary>
    public class RadContextMenuAutomationPeer : FrameworkElementAutomationPeer
    {
        public RadContextMenuAutomationPeer(RadContextMenu owner)
            : base(owner)
        {
        }
    }
}

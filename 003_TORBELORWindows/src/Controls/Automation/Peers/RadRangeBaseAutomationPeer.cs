using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls.Automation.Peers
{
    /// <summary>
    /// The base automation peer of a <see cref="RadRangeBase"/>.
    /// </summary>
    public class RadRangeBaseAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadRangeBaseAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owning <see cref="RadRangeBase"/>.</param>
        public RadRangeBaseAutomationPeer(RadRangeBase owner)
            : base(owner)
        {
        }
    }
}

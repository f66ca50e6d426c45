/*
 * Reports a RadProgressBar to UI Automation as a progress bar that supports only the range-value
 * pattern. The class name and help text are both the control's type name, and no clickable point
 * is offered. The item status packs the range values and the base control status into one
 * delimited string.
 */
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    public class RadProgressBarAutomationPeer : RangeBaseAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadProgressBarAutomationPeer" /> class.
        /// </summary>
        /// <param name="owner">Element that is associated with this <see cref="RadProgressBarAutomationPeer" />.</param>
        public RadProgressBarAutomationPeer(RadProgressBar owner)
            : base(owner)
        {
        }

        /// <summary>
        /// When overridden in a derived class, gets the control pattern that is associated
        /// with the specified <see cref="T:System.Windows.Automation.Peers.PatternInterface" />.
        /// </summary>
        /// <param name="patternInterface">A value from the <see cref="T:System.Windows.Automation.Peers.PatternInterface" />
        /// enumeration.</param>
        /// <returns>
        /// The object that supports the specified pattern, or null if unsupported.
        /// </returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only RangeValue is served, by the peer itself through its RangeBaseAutomationPeer
            // base, and every other pattern gives null.
            if (patternInterface == PatternInterface.RangeValue)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Gets the <see cref="T:System.Windows.Automation.Peers.AutomationControlType" />
        /// for the element that is associated with this <see cref="T:System.Windows.Automation.Peers.AutomationPeer" />.
        /// </summary>
        /// <returns>
        /// The <see cref="F:System.Windows.Automation.Peers.AutomationControlType.ProgressBar" /> enumeration value.
        /// </returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.ProgressBar;
        }

        /// <summary>
        /// Gets the class name of the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The name of the <see cref="RadProgressBar" /> type.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadProgressBar).Name;
        }

        /// <summary>
        /// Gets the name of the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The name provided by the base peer, or an empty string if it is not set.</returns>
        protected override string GetNameCore()
        {
            // A null or empty base name is normalised so callers always receive a non-null string.
            string name = base.GetNameCore();

            if (!string.IsNullOrEmpty(name))
            {
                return name;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the help text of the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The name of the <see cref="RadProgressBar" /> type.</returns>
        protected override string GetHelpTextCore()
        {
            // Help text reuses the type name, so it matches what GetClassNameCore returns.
            return typeof(RadProgressBar).Name;
        }

        /// <summary>
        /// Gets a <see cref="T:System.Windows.Point" /> that represents the clickable space that is on the element.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Point" /> on the element that allows a click.
        /// </returns>
        protected override Point GetClickablePointCore()
        {
            // NaN coordinates signal that the element has no clickable point, so clients do not
            // try to click the bar.
            return new Point(double.NaN, double.NaN);
        }

        /// <summary>
        /// Gets the item status of the element, made up of its range values and the base control status.
        /// </summary>
        /// <returns>
        /// The item status string, or an empty string if the owner is not a <see cref="RadProgressBar" />.
        /// </returns>
        protected override string GetItemStatusCore()
        {
            // The constructor only accepts a RadProgressBar, but the as-cast still guards the path
            // that returns an empty status.
            RadProgressBar owner = this.Owner as RadProgressBar;

            if (owner != null)
            {
                StringBuilder sb = new StringBuilder();

                // Each value is followed by a "!#" separator and formatted with the current
                // culture; for example, Minimum 0, Maximum 100, Value 40, SmallChange 1 and
                // LargeChange 10 give "0!#100!#40!#1!#10!#".
                sb.Append(string.Format("{0}!#", owner.Minimum));
                sb.Append(string.Format("{0}!#", owner.Maximum));
                sb.Append(string.Format("{0}!#", owner.Value));
                sb.Append(string.Format("{0}!#", owner.SmallChange));
                sb.Append(string.Format("{0}!#", owner.LargeChange));
                // The base status comes after the last separator, so readers can split on "!#" and
                // take the five range values first.
                sb.Append(AutomationExtensions.GetBaseControlItemStatus(owner));

                return sb.ToString();
            }

            return string.Empty;
        }
    }
}

/*
 * Exposes a RadSlider to UI Automation as a slider whose only supported pattern is RangeValue,
 * which the peer answers with itself. The constructor keeps a typed reference to the owner, and
 * the item-status method reads slider-specific settings through it. Those settings are flattened
 * into one status string, with a fixed field order and separators, and the owner's base control
 * status is appended at the end. The name never comes back null, and the class name and help text
 * both report the slider type's name.
 */
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Windows.Automation;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents an TORBELOR control that provides a customized <see cref="FrameworkElementAutomationPeer"/>.
    /// </summary>
    public class RadSliderAutomationPeer : RangeBaseAutomationPeer
    {
        /// <summary>
        /// Typed as RadSlider so GetItemStatusCore can read slider-specific properties without
        /// casting the base owner.
        /// </summary>
        private RadSlider sliderOwner;
        /// <summary>
        /// Initializes a new instance of the <see cref="RadSliderAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public RadSliderAutomationPeer(RadSlider owner)
            : base(owner)
        {
            this.sliderOwner = owner;
        }

        /// <summary>
        /// Gets the pattern interface implemented by the object associated with this element.
        /// </summary>
        /// <param name="patternInterface">The pattern interface being requested.</param>
        /// <returns>Pattern interface object; null if the pattern interface is not available.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Only RangeValue is answered, by this peer itself; every other pattern request
            // returns null, including any the base class would otherwise provide.
            if ((patternInterface == PatternInterface.RangeValue))
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>The control type.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Slider;
        }

        /// <summary>
        /// Gets the class name that is associated with the element that is associated with this UI Automation peer.
        /// </summary>
        /// <returns>The class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadSlider).Name;
        }

        /// <summary>
        /// Gets the name of the <see cref="RadSlider"/>.
        /// </summary>
        /// <returns>The name of the <see cref="RadSlider"/></returns>
        protected override string GetNameCore()
        {
            var result = base.GetNameCore();
            // A null or empty name from the base both end up as the empty string, so callers never
            // receive null.
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets a clickable point.
        /// </summary>
        /// <returns>Point.</returns>
        protected override Point GetClickablePointCore()
        {
            // Both coordinates are NaN, so no position on the control is reported as clickable.
            return new Point(double.NaN, double.NaN);
        }

        /// <summary>
        /// Gets the help text associated with the element.
        /// </summary>
        /// <returns>The help text.</returns>
        protected override string GetHelpTextCore()
        {
            // The help text is the same type name that GetClassNameCore returns, not text specific
            // to the instance.
            return typeof(RadSlider).Name;
        }

        /// <summary>
        /// Gets the status of the item.
        /// </summary>
        /// <returns>The item status.</returns>
        protected override string GetItemStatusCore()
        {
            // Without an owner, the status is the empty string.
            if (this.sliderOwner != null)
            {
                var serializedItems = new System.Text.StringBuilder();
                // Each value is written with its own ToString and followed by "!#", so a reader
                // splits on "!#" and identifies fields by position; the order of these lines must
                // not change. Doubles use the current culture, so for example Value 2.5 may appear
                // as "2.5!#" or "2,5!#".
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.IsSelectionRangeEnabled.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.IsSnapToTickEnabled.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.SelectionStart.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.SelectionEnd.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.SelectionRange.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.Orientation.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.ThumbVisibility.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.MinimumRangeSpan.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.MaximumRangeSpan.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.TickFrequency.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.Value.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.SmallChange.ToString()));
                serializedItems.Append(string.Format("{0}!#", this.sliderOwner.LargeChange.ToString()));
                // The base control status comes last, and no "!#" is added after it here.
                serializedItems.Append(AutomationExtensions.GetBaseControlItemStatus(this.sliderOwner));
                return serializedItems.ToString();
            }

            return string.Empty;
        }
    }
}

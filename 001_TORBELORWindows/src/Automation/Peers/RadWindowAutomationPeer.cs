/*
 * Extends the window automation peer so that a RadWindow reports its own appearance, start
 * location, dialog and prompt results and restriction settings on top of the settings its base
 * class already lists. The base class serializes that combined list into the item status string,
 * so entries added here reach automation tools only through that path.
 */
using System.Collections.Generic;
using TORBELOR.Windows.Controls;
using System.Windows.Automation.Peers;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Provides UI Automation support for RadWindow type.
    /// </summary>
    public class RadWindowAutomationPeer : WindowBaseAutomationPeer
    {
        /// <summary>
        /// Builds on the base list instead of replacing it, so the base entries come first and
        /// these nine follow in a fixed order; any peer deriving from this one can append after
        /// them in the same way.
        /// </summary>
        internal override IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var properties = base.GetCustomPropertyValuesCore();
            var owner = this.RadWindowOwner;

            // When the owner is not a RadWindow, the cast in RadWindowOwner yields null, and only
            // the entries gathered by the base class are returned.
            if (owner == null)
            {
                return properties;
            }

            properties.Add("BorderBackground", owner.BorderBackground);
            properties.Add("Icon", owner.Icon);
            properties.Add("WindowStartupLocation", owner.WindowStartupLocation);
            properties.Add("DialogResult", owner.DialogResult);
            properties.Add("PromptResult", owner.PromptResult);
            properties.Add("RestoreMinimizedLocation", owner.RestoreMinimizedLocation);
            properties.Add("IsRestricted", owner.IsRestricted);
            properties.Add("RestrictedAreaMargin", owner.RestrictedAreaMargin);
            properties.Add("IsRestrictedWhenMaximized", owner.IsRestrictedWhenMaximized);

            return properties;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>RadWindow name.</returns>
        protected override string GetClassNameCore()
        {
            return "RadWindow";
        }

        /// <summary>
        /// Gets the string that describes the functionality of the <see cref="RadWindow"/> that
        /// is associated with this <see cref="RadWindowAutomationPeer"/>.
        /// </summary>
        /// <returns>RadWindow.</returns>
        protected override string GetHelpTextCore()
        {
            return "RadWindow";
        }

        /// <summary>
        /// Initializes a new instance of the RadWindowAutomationPeer class.
        /// </summary>
        /// <param name="window">The RadWindow instance that is associated with this <see cref="RadWindowAutomationPeer"/>.</param>
        public RadWindowAutomationPeer(RadWindow window)
            : base(window)
        {
        }

        /// <summary>
        /// Gets a RadWindow instance that is associated with this RadWindowAutomationPeer.
        /// </summary>
        private RadWindow RadWindowOwner
        {
            get
            {
                // Uses a soft cast, so an owner of another type gives null instead of throwing,
                // and callers must check for that.
                return this.Owner as RadWindow;
            }
        }
    }
}

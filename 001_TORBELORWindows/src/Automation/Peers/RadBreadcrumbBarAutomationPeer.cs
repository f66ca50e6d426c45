/*
 * Presents a RadBreadcrumbBar to UI Automation as a custom control. Its name is the bar's Name, or
 * the type name when that is empty, and the type name also serves as help text and class name. Its
 * item status is the header text followed by "!#" and then the control's base status.
 */
using System;
using System.Text;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.Breadcrumb;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes RadBreadcrumbBar type for UI Automation.
    /// </summary>
    public class RadBreadcrumbBarAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        /// <summary>
        /// Object of RadBreadcrumbBar type.
        /// </summary>
        private RadBreadcrumbBar ownerBar;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadBreadcrumbBarAutomationPeer class.
        /// </summary>
        /// <param name="owner">The RadBreadcrumbBar instance that is associated with this <see cref="RadBreadcrumbBarAutomationPeer"/>.</param>
        public RadBreadcrumbBarAutomationPeer(RadBreadcrumbBar owner)
            : base(owner)
        {
            // Typed copy of the owner used by the name and status methods, both of which check it
            // for null.
            this.ownerBar = owner;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns the <see cref="AutomationControlType"/> for the peer.
        /// </summary>
        /// <returns>Custom.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadBreadcrumbBar).Name;
        }

        protected override string GetNameCore()
        {
            if (this.ownerBar == null)
            {
                // Without a typed owner, the name falls back to the base Owner's ToString text, or
                // to an empty string when there is no owner at all.
                return this.Owner == null ? String.Empty : this.Owner.ToString();
            }

            if (!String.IsNullOrEmpty(this.ownerBar.Name))
            {
                return this.ownerBar.Name;
            }
            else
            {
                // An unnamed bar is named after its type, "RadBreadcrumbBar".
                return GetHelpTextCore();
            }
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadBreadcrumbBar).Name;
        }

        /// <summary>
        /// Gets the current property values of the RadBreadcrumbBar, separated by "!#".
        /// </summary>
        /// <returns>The property values of the RadBreadcrumbBar.</returns>
        protected override string GetItemStatusCore()
        {
            if (this.ownerBar == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // The header is written through its ToString, so a header object shows whatever that
            // returns; a null header leaves an empty first field, and the status then begins with
            // "!#".
            sb.Append(string.Format("{0}!#", this.ownerBar.Header == null ? string.Empty : this.ownerBar.Header.ToString()));
            sb.Append(this.ownerBar.GetBaseControlItemStatus());

            return sb.ToString();
        }

        #endregion Methods
    }
}

/*
 * Presents a RadBreadcrumb to UI Automation as a custom control, named by its Name or else by its
 * type name, which also serves as its help text and class name. Its item status packs the path,
 * the separator, the current item, the hierarchical binding paths, the comparison mode and the
 * visibility and history flags into one string. Each value is followed by "!#", and the control's
 * base status is appended last.
 */
using System;
using System.Text;
using System.Windows.Automation.Peers;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes RadBreadcrumb to UI Automation.
    /// </summary>
    public class RadBreadcrumbAutomationPeer : FrameworkElementAutomationPeer
    {
        #region Fields

        /// <summary>
        /// Object of RadBreadcrumb type.
        /// </summary>
        private RadBreadcrumb ownerBreadcrumb;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the RadBreadcrumbAutomationPeer class.
        /// </summary>
        /// <param name="owner">The RadBreadcrumb instance that is associated with this <see cref="RadBreadcrumbAutomationPeer"/>.</param>
        public RadBreadcrumbAutomationPeer(RadBreadcrumb owner)
            : base(owner)
        {
            // Typed copy of the owner; the name and status methods check it for null and return
            // empty text in that case.
            this.ownerBreadcrumb = owner;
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

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        protected override string GetClassNameCore()
        {
            return typeof(RadBreadcrumb).Name;
        }

        protected override string GetNameCore()
        {
            if (this.ownerBreadcrumb == null)
            {
                // A null owner yields an empty name rather than the type name used for an unnamed
                // breadcrumb below.
                return String.Empty;
            }

            if (!String.IsNullOrEmpty(this.ownerBreadcrumb.Name))
            {
                return this.ownerBreadcrumb.Name;
            }
            else
            {
                // An unnamed breadcrumb is named after its type, "RadBreadcrumb".
                return GetHelpTextCore();
            }
        }

        /// <summary>
        /// Gets the string that describes the functionality of the element that is associated with the UI Automation peer.
        /// </summary>
        protected override string GetHelpTextCore()
        {
            return typeof(RadBreadcrumb).Name;
        }

        /// <summary>
        /// Gets the current property values of the RadBreadcrumb, separated by "!#".
        /// </summary>
        protected override string GetItemStatusCore()
        {
            if (this.ownerBreadcrumb == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // A null value becomes an empty field instead of being dropped, so every value keeps
            // its position; for example, with no Path and a PathSeparator of "/" the string begins
            // "!#/!#".
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.Path == null ? string.Empty : this.ownerBreadcrumb.Path));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.PathSeparator == null ? string.Empty : this.ownerBreadcrumb.PathSeparator));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.CurrentItem == null ? string.Empty : this.ownerBreadcrumb.CurrentItem));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.HierarchicalMemberPath == null ? string.Empty : this.ownerBreadcrumb.HierarchicalMemberPath));
            // string.Format turns each non-null value into text through its ToString, so an items
            // source shows whatever its ToString returns rather than its contents.
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.HierarchicalItemsSource == null ? string.Empty : this.ownerBreadcrumb.HierarchicalItemsSource));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.TextModePath == null ? string.Empty : this.ownerBreadcrumb.TextModePath));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.ImagePath == null ? string.Empty : this.ownerBreadcrumb.ImagePath));
            // The comparison mode and the four flags are written as their ToString text, for
            // example "Ordinal!#" or "True!#".
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.StringComparison.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.IsIconVisible.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.IsTextModeEnabled.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.IsHistoryEnabled.ToString()));
            sb.Append(string.Format("{0}!#", this.ownerBreadcrumb.IsHistoryOpen.ToString()));
            // The base status gets no separator after it, so it always ends the string.
            sb.Append(this.ownerBreadcrumb.GetBaseControlItemStatus());

            return sb.ToString();
        }

        #endregion Methods
    }
}

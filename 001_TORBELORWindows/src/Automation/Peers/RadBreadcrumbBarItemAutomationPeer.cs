//-----------------------------------------------------------------------
// <summary>
// Defines the RadBreadcrumbBarItemAutomationPeer class.
// </summary>
//-----------------------------------------------------------------------

using System.Windows.Automation.Peers;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.Breadcrumb;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes <see cref="TORBELOR.Windows.Controls.Breadcrumb.RadBreadcrumbBarItem" /> types to UI 
    /// Automation .
    /// </summary>
    public class RadBreadcrumbBarItemAutomationPeer : FrameworkElementAutomationPeer
    {
        /// <summary>
        /// Owner of the AutomationPeer.
        /// </summary>
        private RadBreadcrumbBarItem ownerItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadBreadcrumbBarItemAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner"><see cref="RadBreadcrumbBarItem"/> that is associated with this 
        /// <see cref="RadBreadcrumbBarItemAutomationPeer"/>. This parameter cannot be null.</param>
        public RadBreadcrumbBarItemAutomationPeer(RadBreadcrumbBarItem owner)
            : base(owner)
        {
            this.ownerItem = owner;
        }

        /// <summary>
        /// Gets the control type for <see cref="RadBreadcrumbBarItem"/>.
        /// </summary>
        /// <returns>Returns a <see cref="AutomationControlType"/> value for Custom.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        /// <summary>
        /// Gets the class name.
        /// </summary>
        /// <returns>Returns <see cref="RadBreadcrumbBarItem"/> class name.</returns>
        protected override string GetClassNameCore()
        {
            return typeof(RadBreadcrumbBarItem).Name;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <returns>Returns the name for the <see cref="RadBreadcrumbBarItem"/>.</returns>
        protected override string GetNameCore()
        {
            if (this.ownerItem == null)
            {
                if (this.Owner == null)
                {
                    return string.Empty;
                }

                return this.Owner.ToString();
            }

            if (!string.IsNullOrEmpty(this.ownerItem.Name))
            {
                return this.ownerItem.Name;
            }

            return this.GetHelpTextCore();
        }

        /// <summary>
        /// Gets the help text.
        /// </summary>
        /// <returns>Returns the help text for the <see cref="RadBreadcrumbBarItem"/>.</returns>
        protected override string GetHelpTextCore()
        {
            return typeof(RadBreadcrumbBarItem).Name;
        }

        /// <summary>
        /// Gets the item status.
        /// </summary>
        /// <returns>Returns the item status for the owner.</returns>
        protected override string GetItemStatusCore()
        {
            if (this.ownerItem == null)
            {
                return string.Empty;
            }

            var itemStatus = new System.Text.StringBuilder();

            /////
            // Add RadBreadcrumbBar item properties.
            ///// 
            itemStatus.Append(string.Format("{0}!#", this.ownerItem.Header == null ? string.Empty : this.ownerItem.Header.ToString()));
            itemStatus.Append(string.Format("{0}!#", this.ownerItem.TextModePath == null ? string.Empty : this.ownerItem.TextModePath));
            itemStatus.Append(string.Format("{0}!#", this.ownerItem.Image == null ? string.Empty : this.ownerItem.Image.ToString()));
            itemStatus.Append(string.Format("{0}!#", this.ownerItem.Type.ToString()));
            itemStatus.Append(string.Format("{0}!#", this.ownerItem.IsPopupOpen.ToString()));
            itemStatus.Append(string.Format("{0}!#", this.ownerItem.IsIconVisible.ToString()));

            /////
            // Add Control properties.
            /////
            itemStatus.Append(this.ownerItem.GetBaseControlItemStatus());

            return itemStatus.ToString();
        }
    }
}

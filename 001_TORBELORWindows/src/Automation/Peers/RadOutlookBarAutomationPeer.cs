/*
 * Exposes an outlook-style bar to UI Automation by extending the tab-control peer. Each item gets
 * a RadOutlookBarItemAutomationPeer. The child list is the base children followed by the bar's own
 * chrome: title content, minimize button, splitter, resizer and minimized-area content. Every
 * chrome lookup goes through OwnerAsRadOutlookBar, which requires the owner to be a RadOutlookBar.
 * The item status is a '!#'-separated record of the bar's layout and selection settings followed
 * by the shared base control status, which test tools read by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Controls.OutlookBar;

namespace TORBELOR.Windows.Automation.Peers
{
    public class RadOutlookBarAutomationPeer : RadTabControlAutomationPeer
    {
        /// <summary>
        /// Casts the owner on every access and throws InvalidOperationException when it is not a
        /// RadOutlookBar, so each chrome lookup in GetChildrenCore fails with an exception instead
        /// of returning null.
        /// </summary>
        private RadOutlookBar OwnerAsRadOutlookBar
        {
            get
            {
                RadOutlookBar outlookBar = this.Owner as RadOutlookBar;
                if (outlookBar == null)
                {
                    throw new InvalidOperationException("The Owner have to be RadOutlookBar");
                }

                return outlookBar;
            }
        }

        public RadOutlookBarAutomationPeer(RadOutlookBar owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Null items get no peer. Every other item is wrapped in an item peer that keeps this bar
        /// peer as its container, so it can reach the bar's container generator.
        /// </summary>
        protected override ItemAutomationPeer CreateItemAutomationPeer(object item)
        {
            if (item != null)
            {
                return new RadOutlookBarItemAutomationPeer(item, this);
            }

            return null;
        }

        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Custom;
        }

        protected override string GetClassNameCore()
        {
            return typeof(RadOutlookBar).Name;
        }

        /// <summary>
        /// Appends the chrome after the base children in a fixed order, which is the order
        /// automation clients see when they walk siblings. Each part is skipped when the template
        /// has not supplied it.
        /// </summary>
        protected override List<AutomationPeer> GetChildrenCore()
        {
            List<AutomationPeer> children = base.GetChildrenCore();

            ContentControl titleElement = this.OwnerAsRadOutlookBar.TitleElement;
            if (titleElement != null)
            {
                // The title element and minimized area are flattened: a temporary peer is built
                // only to collect their children, so the containers themselves never appear in the
                // tree.
                List<AutomationPeer> titleElementChildren = new FrameworkElementAutomationPeer(titleElement).GetChildren();
                if (titleElementChildren != null)
                {
                    children.AddRange(titleElementChildren);
                }
            }

            Controls.RadToggleButton minimizeButton = this.OwnerAsRadOutlookBar.MinimizeButton;
            if (minimizeButton != null)
            {
                // CreatePeerForElement returns the element's existing peer when it already has
                // one, so repeated child queries do not create new peers for the same button.
                AutomationPeer minimizeButtonPeer = UIElementAutomationPeer.CreatePeerForElement(minimizeButton);
                if (minimizeButtonPeer != null)
                {
                    children.Add(minimizeButtonPeer);
                }
            }

            Thumb horizontalSplitter = this.OwnerAsRadOutlookBar.HorizontalSplitter;
            if (horizontalSplitter != null)
            {
                AutomationPeer horizontalSplitterPeer = UIElementAutomationPeer.CreatePeerForElement(horizontalSplitter);
                if (horizontalSplitterPeer != null)
                {
                    children.Add(horizontalSplitterPeer);
                }
            }

            Thumb verticalResizer = this.OwnerAsRadOutlookBar.VerticalResizer;
            if (verticalResizer != null)
            {
                AutomationPeer VerticalResizerPeer = UIElementAutomationPeer.CreatePeerForElement(verticalResizer);
                if (VerticalResizerPeer != null)
                {
                    children.Add(VerticalResizerPeer);
                }
            }

            MinimizedOutlookBarArea minimizedArea = this.OwnerAsRadOutlookBar.MinimizedArea;
            if (minimizedArea != null)
            {
                List<AutomationPeer> minimizedAreaChildren = new FrameworkElementAutomationPeer(minimizedArea).GetChildren();
                if (minimizedAreaChildren != null)
                {
                    children.AddRange(minimizedAreaChildren);
                }
            }

            return children;
        }

        protected override string GetHelpTextCore()
        {
            return typeof(RadOutlookBar).Name;
        }

        /// <summary>
        /// Each field is followed by '!#', so a parser splits on that marker and reads fields by
        /// position. For example, ActiveItemsMaxCount 3 and ActiveItemsCount 2 begin the string as
        /// '3!#2!#'. Null object values write an empty field, which keeps later positions stable.
        /// Numbers are formatted with the current culture.
        /// </summary>
        protected override string GetItemStatusCore()
        {
            Controls.RadOutlookBar outlookBar = this.Owner as Controls.RadOutlookBar;
            if (outlookBar == null)
            {
                return string.Empty;
            }

            StringBuilder itemStatus = new StringBuilder();
            itemStatus.Append(string.Format("{0}!#", outlookBar.ActiveItemsMaxCount.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.ActiveItemsCount.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.MinContentHeight.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.MinimizedAreaMinHeight.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.MinimizedWidth.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.MinimizedWidthThreshold.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.HeaderVisibility.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.MinimizedAreaVisibility.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.VerticalResizerAlignment.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.MinimizedButtonContent == null ? string.Empty : outlookBar.MinimizedButtonContent.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.IsMinimized.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.IsVerticalResizerVisible.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.SelectedItem == null ? string.Empty : outlookBar.SelectedItem.ToString()));
            itemStatus.Append(string.Format("{0}!#", outlookBar.SelectedIndex.ToString()));
            // The shared base control status comes last, after all bar-specific fields.
            itemStatus.Append(AutomationExtensions.GetBaseControlItemStatus(outlookBar));
            return itemStatus.ToString();
        }
    }
}

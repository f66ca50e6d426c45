/*
 * Defines a toolbar separator control that takes no keyboard focus by default, picks its look from
 * the default style keyed by its own type, and reports itself to UI automation through its own
 * peer class.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    public class RadToolBarSeparator : Control
    {
        static RadToolBarSeparator()
        {
            // Off by default, so Tab navigation skips the separator.
            IsTabStopProperty.OverrideMetadata(typeof(RadToolBarSeparator), new FrameworkPropertyMetadata(false));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadToolBarSeparator), new FrameworkPropertyMetadata(typeof(RadToolBarSeparator)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Set after base initialization so the theme manager resolves the style keyed by this
            // type.
            StyleManager.SetDefaultStyleKey(this, typeof(RadToolBarSeparator));
        }

        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.ToolBarSeparatorAutomationPeer(this);
        }
    }
}

using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A progress bar with its own default style and automation peer.
    /// </summary>
    public class RadProgressBar : ProgressBar
    {
        static RadProgressBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadProgressBar), new FrameworkPropertyMetadata(typeof(RadProgressBar)));
        }

        /// <summary>
        /// Returns the automation peer of the progress bar.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadProgressBarAutomationPeer(this);
        }

        /// <summary>
        /// Gives the progress bar the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadProgressBar));
        }
    }
}

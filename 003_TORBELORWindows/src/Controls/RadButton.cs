using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A button whose background can be hidden until the pointer is over it.
    /// </summary>
    public class RadButton : Button
    {
        /// <summary>
        /// Identifies the <see cref="IsBackgroundVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBackgroundVisibleProperty =
            DependencyProperty.Register("IsBackgroundVisible", typeof(bool), typeof(RadButton), new PropertyMetadata(true));

        static RadButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadButton), new FrameworkPropertyMetadata(typeof(RadButton)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the background is shown while the pointer is not over the button.
        /// </summary>
        public bool IsBackgroundVisible
        {
            get { return (bool)this.GetValue(IsBackgroundVisibleProperty); }
            set { this.SetValue(IsBackgroundVisibleProperty, value); }
        }

        /// <summary>
        /// Clicks the button as a mouse click would: raises Click and executes the Command.
        /// </summary>
        internal void OnClickInternal()
        {
            this.OnClick();
        }

        /// <summary>
        /// Returns the automation peer of the button.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadButtonAutomationPeer(this);
        }

        /// <summary>
        /// Gives the button the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadButton));
        }
    }
}

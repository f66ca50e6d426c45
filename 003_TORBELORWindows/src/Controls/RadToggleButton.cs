using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls.Primitives;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A toggle button whose background can be hidden until the pointer is over it or it is checked.
    /// </summary>
    public class RadToggleButton : ToggleButton
    {
        /// <summary>
        /// Identifies the <see cref="IsBackgroundVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBackgroundVisibleProperty =
            DependencyProperty.Register("IsBackgroundVisible", typeof(bool), typeof(RadToggleButton), new PropertyMetadata(true));

        static RadToggleButton()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadToggleButton), new FrameworkPropertyMetadata(typeof(RadToggleButton)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the background is shown while the button is neither hovered nor checked.
        /// </summary>
        public bool IsBackgroundVisible
        {
            get { return (bool)this.GetValue(IsBackgroundVisibleProperty); }
            set { this.SetValue(IsBackgroundVisibleProperty, value); }
        }

        /// <summary>
        /// Toggles the button as a click would.
        /// </summary>
        internal void OnToggleInternal()
        {
            this.OnToggle();
        }

        /// <summary>
        /// Returns the automation peer of the button.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadToggleButtonAutomationPeer(this);
        }

        /// <summary>
        /// Gives the button the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadToggleButton));
        }
    }
}

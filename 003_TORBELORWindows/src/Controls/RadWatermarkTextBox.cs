using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A text box that shows <see cref="WatermarkContent"/> while it holds no text.
    /// </summary>
    public class RadWatermarkTextBox : TextBox
    {
        /// <summary>
        /// Identifies the <see cref="WatermarkContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WatermarkContentProperty =
            DependencyProperty.Register("WatermarkContent", typeof(object), typeof(RadWatermarkTextBox), new PropertyMetadata(null));

        static RadWatermarkTextBox()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadWatermarkTextBox), new FrameworkPropertyMetadata(typeof(RadWatermarkTextBox)));
        }

        /// <summary>
        /// Gets or sets the content shown while the text box is empty.
        /// </summary>
        public object WatermarkContent
        {
            get { return this.GetValue(WatermarkContentProperty); }
            set { this.SetValue(WatermarkContentProperty, value); }
        }

        /// <summary>
        /// Returns the automation peer of the text box.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadWatermarkTextBoxAutomationPeer(this);
        }

        /// <summary>
        /// Gives the text box the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadWatermarkTextBox));
        }
    }
}

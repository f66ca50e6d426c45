using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The base of controls with a Value between a Minimum and a Maximum, changed in small and large steps.
    /// </summary>
    public abstract class RadRangeBase : Control
    {
        /// <summary>
        /// Identifies the <see cref="Minimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RadRangeBase), new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="Maximum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RadRangeBase), new PropertyMetadata(1.0));

        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(RadRangeBase), new PropertyMetadata(0.0));

        /// <summary>
        /// Identifies the <see cref="SmallChange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register(nameof(SmallChange), typeof(double), typeof(RadRangeBase), new PropertyMetadata(0.1));

        /// <summary>
        /// Identifies the <see cref="LargeChange"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LargeChangeProperty = DependencyProperty.Register(nameof(LargeChange), typeof(double), typeof(RadRangeBase), new PropertyMetadata(1.0));

        /// <summary>
        /// Identifies the <see cref="AutoReverse"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoReverseProperty = DependencyProperty.Register(nameof(AutoReverse), typeof(bool), typeof(RadRangeBase), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets the smallest value.
        /// </summary>
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the largest value.
        /// </summary>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public double Value
        {
            get { return (double)this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the small step.
        /// </summary>
        public double SmallChange
        {
            get { return (double)this.GetValue(SmallChangeProperty); }
            set { this.SetValue(SmallChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the large step.
        /// </summary>
        public double LargeChange
        {
            get { return (double)this.GetValue(LargeChangeProperty); }
            set { this.SetValue(LargeChangeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether stepping past one end goes on from the other end.
        /// </summary>
        public bool AutoReverse
        {
            get { return (bool)this.GetValue(AutoReverseProperty); }
            set { this.SetValue(AutoReverseProperty, value); }
        }

        /// <summary>
        /// Returns the control's automation peer.
        /// </summary>
        /// <returns>A <see cref="TORBELOR.Windows.Automation.Peers.RadRangeBaseAutomationPeer"/>.</returns>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new TORBELOR.Windows.Automation.Peers.RadRangeBaseAutomationPeer(this);
        }
    }
}

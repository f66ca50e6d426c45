using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Shows the ticks of a RadSlider: its items are the tick values, which its <see cref="TickBarPanel"/>
    /// places between Minimum and Maximum (mirrored when IsDirectionReversed).
    /// </summary>
    public class RadTickBar : ItemsControl
    {
        /// <summary>
        /// Identifies the <see cref="Minimum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(RadTickBar), new PropertyMetadata(0.0, OnLayoutPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Maximum"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(RadTickBar), new PropertyMetadata(1.0, OnLayoutPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsDirectionReversed"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDirectionReversedProperty = DependencyProperty.Register(nameof(IsDirectionReversed), typeof(bool), typeof(RadTickBar), new PropertyMetadata(false, OnLayoutPropertyChanged));

        static RadTickBar()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTickBar), new FrameworkPropertyMetadata(typeof(RadTickBar)));
        }

        /// <summary>
        /// Gets or sets the value at the start of the tick bar.
        /// </summary>
        public double Minimum
        {
            get { return (double)this.GetValue(MinimumProperty); }
            set { this.SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value at the end of the tick bar.
        /// </summary>
        public double Maximum
        {
            get { return (double)this.GetValue(MaximumProperty); }
            set { this.SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the values grow from the end towards the start.
        /// </summary>
        public bool IsDirectionReversed
        {
            get { return (bool)this.GetValue(IsDirectionReversedProperty); }
            set { this.SetValue(IsDirectionReversedProperty, value); }
        }

        /// <summary>
        /// The ticks' places depend on these properties: the panel arranges them again.
        /// </summary>
        private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            foreach (var panel in ((RadTickBar)d).ChildrenOfType<TickBarPanel>())
            {
                panel.InvalidateArrange();
            }
        }
    }
}

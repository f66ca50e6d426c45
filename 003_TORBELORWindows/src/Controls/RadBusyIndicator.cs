using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;
using TORBELOR.Windows.Automation.Peers;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Shows its content and, while <see cref="IsBusy"/> has been true for <see cref="DisplayAfter"/>, a busy
    /// indication over it: <see cref="BusyContent"/> and a progress bar, indeterminate or at <see cref="ProgressValue"/>.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        /// <summary>
        /// Identifies the <see cref="IsBusy"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false, OnIsBusyChanged));

        private static readonly DependencyPropertyKey IsBusyIndicationVisiblePropertyKey =
            DependencyProperty.RegisterReadOnly("IsBusyIndicationVisible", typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="IsBusyIndicationVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsBusyIndicationVisibleProperty = IsBusyIndicationVisiblePropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="IsIndeterminate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsIndeterminateProperty =
            DependencyProperty.Register("IsIndeterminate", typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="BusyContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(RadBusyIndicator), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="DisplayAfter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DisplayAfterProperty =
            DependencyProperty.Register("DisplayAfter", typeof(TimeSpan), typeof(RadBusyIndicator), new PropertyMetadata(TimeSpan.FromMilliseconds(100)));

        /// <summary>
        /// Identifies the <see cref="ProgressValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressValueProperty =
            DependencyProperty.Register("ProgressValue", typeof(double), typeof(RadBusyIndicator), new PropertyMetadata(0.0, OnProgressValueChanged));

        private DispatcherTimer displayAfterTimer;

        static RadBusyIndicator()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadBusyIndicator), new FrameworkPropertyMetadata(typeof(RadBusyIndicator)));
        }

        /// <summary>
        /// Gets or sets a value indicating whether the content is busy.
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)this.GetValue(IsBusyProperty); }
            set { this.SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Gets a value indicating whether the busy indication is shown: true once IsBusy has stayed true for DisplayAfter.
        /// </summary>
        public bool IsBusyIndicationVisible
        {
            get { return (bool)this.GetValue(IsBusyIndicationVisibleProperty); }
            private set { this.SetValue(IsBusyIndicationVisiblePropertyKey, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the progress bar shows no value, only activity.
        /// </summary>
        public bool IsIndeterminate
        {
            get { return (bool)this.GetValue(IsIndeterminateProperty); }
            set { this.SetValue(IsIndeterminateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the content shown with the busy indication.
        /// </summary>
        public object BusyContent
        {
            get { return this.GetValue(BusyContentProperty); }
            set { this.SetValue(BusyContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets how long IsBusy must be true before the busy indication shows.
        /// </summary>
        public TimeSpan DisplayAfter
        {
            get { return (TimeSpan)this.GetValue(DisplayAfterProperty); }
            set { this.SetValue(DisplayAfterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress, from 0 to 100, that a determinate busy indication shows.
        /// </summary>
        public double ProgressValue
        {
            get { return (double)this.GetValue(ProgressValueProperty); }
            set { this.SetValue(ProgressValueProperty, value); }
        }

        /// <summary>
        /// Returns the automation peer of the busy indicator.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new RadBusyIndicatorAutomationPeer(this);
        }

        /// <summary>
        /// Gives the busy indicator the default style of its theme.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadBusyIndicator));
        }

        private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadBusyIndicator)d).UpdateBusyIndication();
        }

        private static void OnProgressValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadBusyIndicatorAutomationPeer peer = UIElementAutomationPeer.FromElement((RadBusyIndicator)d) as RadBusyIndicatorAutomationPeer;
            if (peer != null)
            {
                peer.RaiseValuePropertyChangedEvent((double)e.OldValue, (double)e.NewValue);
            }
        }

        /// <summary>
        /// Hides the indication at once when the work ends; when it starts, shows it after DisplayAfter, or at
        /// once when that is not positive.
        /// </summary>
        private void UpdateBusyIndication()
        {
            if (this.displayAfterTimer != null)
            {
                this.displayAfterTimer.Stop();
            }

            if (!this.IsBusy || this.DisplayAfter <= TimeSpan.Zero)
            {
                this.IsBusyIndicationVisible = this.IsBusy;
                return;
            }

            if (this.displayAfterTimer == null)
            {
                this.displayAfterTimer = new DispatcherTimer(DispatcherPriority.Normal, this.Dispatcher);
                this.displayAfterTimer.Tick += this.OnDisplayAfterElapsed;
            }

            this.displayAfterTimer.Interval = this.DisplayAfter;
            this.displayAfterTimer.Start();
        }

        private void OnDisplayAfterElapsed(object sender, EventArgs e)
        {
            this.displayAfterTimer.Stop();
            this.IsBusyIndicationVisible = this.IsBusy;
        }
    }
}

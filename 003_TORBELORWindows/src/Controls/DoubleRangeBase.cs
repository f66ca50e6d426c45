using System;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A <see cref="RangeBase"/> that also holds a selection range (SelectionStart to SelectionEnd) whose
    /// length stays between MinimumRangeSpan and MaximumRangeSpan; the base of <see cref="RadSlider"/>.
    /// </summary>
    public abstract class DoubleRangeBase : RangeBase, IRangeSelector<double>
    {
        /// <summary>
        /// Identifies the <see cref="SelectionStart"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionStartProperty = DependencyProperty.Register(nameof(SelectionStart), typeof(double), typeof(DoubleRangeBase), new PropertyMetadata(0.0, OnSelectionStartPropertyChanged, CoerceSelectionStart));

        /// <summary>
        /// Identifies the <see cref="SelectionEnd"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionEndProperty = DependencyProperty.Register(nameof(SelectionEnd), typeof(double), typeof(DoubleRangeBase), new PropertyMetadata(0.0, OnSelectionEndPropertyChanged, CoerceSelectionEnd));

        /// <summary>
        /// Identifies the <see cref="IsSelectionRangeEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSelectionRangeEnabledProperty = DependencyProperty.Register(nameof(IsSelectionRangeEnabled), typeof(bool), typeof(DoubleRangeBase), new PropertyMetadata(false, OnIsSelectionRangeEnabledPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="MinimumRangeSpan"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumRangeSpanProperty = DependencyProperty.Register(nameof(MinimumRangeSpan), typeof(double), typeof(DoubleRangeBase), new PropertyMetadata(0.0, OnMinimumRangeSpanPropertyChanged, CoerceMinimumRangeSpan));

        /// <summary>
        /// Identifies the <see cref="MaximumRangeSpan"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumRangeSpanProperty = DependencyProperty.Register(nameof(MaximumRangeSpan), typeof(double), typeof(DoubleRangeBase), new PropertyMetadata(double.PositiveInfinity, OnMaximumRangeSpanPropertyChanged, CoerceMaximumRangeSpan));

        /// <summary>
        /// Identifies the <see cref="SelectionChanged"/> routed event.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(nameof(SelectionChanged), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(DoubleRangeBase));

        /// <summary>
        /// True while the Selection setter changes both ends, so that SelectionChanged is raised once.
        /// </summary>
        private bool isSettingSelection;

        /// <summary>
        /// Whether an end changed while the Selection setter ran.
        /// </summary>
        private bool selectionChangedWhileSetting;

        /// <summary>
        /// Occurs when SelectionStart, SelectionEnd or Selection changes.
        /// </summary>
        public event RadRoutedEventHandler SelectionChanged
        {
            add { this.AddHandler(SelectionChangedEvent, value); }
            remove { this.RemoveHandler(SelectionChangedEvent, value); }
        }

        /// <summary>
        /// Gets or sets the start of the selection. It stays between Minimum and Maximum less MinimumRangeSpan.
        /// </summary>
        public double SelectionStart
        {
            get { return (double)this.GetValue(SelectionStartProperty); }
            set { this.SetValue(SelectionStartProperty, value); }
        }

        /// <summary>
        /// Gets or sets the end of the selection. It stays within MinimumRangeSpan and MaximumRangeSpan
        /// after SelectionStart, and not above Maximum.
        /// </summary>
        public double SelectionEnd
        {
            get { return (double)this.GetValue(SelectionEndProperty); }
            set { this.SetValue(SelectionEndProperty, value); }
        }

        /// <summary>
        /// Gets or sets both ends of the selection at once.
        /// </summary>
        public SelectionRange<double> Selection
        {
            get
            {
                return new SelectionRange<double>(this.SelectionStart, this.SelectionEnd);
            }

            set
            {
                this.isSettingSelection = true;
                this.selectionChangedWhileSetting = false;
                try
                {
                    // The end is coerced after the start, from its own set value, so the pair lands as given.
                    this.SelectionStart = value.Start;
                    this.SelectionEnd = value.End;
                }
                finally
                {
                    this.isSettingSelection = false;
                }

                if (this.selectionChangedWhileSetting)
                {
                    this.OnSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Gets the length of the selection.
        /// </summary>
        public double SelectionRange
        {
            get { return this.SelectionEnd - this.SelectionStart; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a selection range is chosen instead of a single value.
        /// </summary>
        public bool IsSelectionRangeEnabled
        {
            get { return (bool)this.GetValue(IsSelectionRangeEnabledProperty); }
            set { this.SetValue(IsSelectionRangeEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the smallest length of the selection.
        /// </summary>
        public double MinimumRangeSpan
        {
            get { return (double)this.GetValue(MinimumRangeSpanProperty); }
            set { this.SetValue(MinimumRangeSpanProperty, value); }
        }

        /// <summary>
        /// Gets or sets the largest length of the selection.
        /// </summary>
        public double MaximumRangeSpan
        {
            get { return (double)this.GetValue(MaximumRangeSpanProperty); }
            set { this.SetValue(MaximumRangeSpanProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the control is between BeginInit and EndInit.
        /// </summary>
        protected bool IsInitializing { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the user is dragging, clicking or keying a change.
        /// </summary>
        protected bool IsUserManipulationInProgress { get; set; }

        /// <summary>
        /// Gets a value indicating whether the control has been arranged at least once.
        /// </summary>
        protected bool IsArranged { get; private set; }

        /// <summary>
        /// Coerces the range spans and the selection again, against the values they were set to
        /// (the control calls it when its initialization ends).
        /// </summary>
        protected void FixSelectionProperties()
        {
            this.CoerceValue(MinimumRangeSpanProperty);
            this.CoerceValue(MaximumRangeSpanProperty);
            this.CoerceValue(SelectionStartProperty);
            this.CoerceValue(SelectionEndProperty);
        }

        /// <summary>
        /// Called when the Minimum changes; coerces the selection.
        /// </summary>
        /// <param name="oldMinimum">The old value.</param>
        /// <param name="newMinimum">The new value.</param>
        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);
            this.CoerceValue(SelectionStartProperty);
            this.CoerceValue(SelectionEndProperty);
        }

        /// <summary>
        /// Called when the Maximum changes; coerces the selection.
        /// </summary>
        /// <param name="oldMaximum">The old value.</param>
        /// <param name="newMaximum">The new value.</param>
        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            this.CoerceValue(SelectionStartProperty);
            this.CoerceValue(SelectionEndProperty);
        }

        /// <summary>
        /// Called when the SelectionStart changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSelectionStartChanged(double oldValue, double newValue)
        {
            this.NotifySelectionChanged();
        }

        /// <summary>
        /// Called when the SelectionEnd changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnSelectionEndChanged(double oldValue, double newValue)
        {
            this.NotifySelectionChanged();
        }

        /// <summary>
        /// Called when the selection changes; raises the SelectionChanged event.
        /// </summary>
        protected virtual void OnSelectionChanged()
        {
            this.RaiseEvent(new RadRoutedEventArgs(SelectionChangedEvent, this));
        }

        /// <summary>
        /// Called when the MinimumRangeSpan changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnMinimumRangeSpanChanged(double oldValue, double newValue)
        {
        }

        /// <summary>
        /// Called when the MaximumRangeSpan changes.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnMaximumRangeSpanChanged(double oldValue, double newValue)
        {
        }

        /// <summary>
        /// Called when IsSelectionRangeEnabled changes.
        /// </summary>
        protected virtual void OnIsSelectionRangeEnabledChanged()
        {
        }

        /// <summary>
        /// Arranges the control and notes that it has been arranged.
        /// </summary>
        /// <param name="arrangeBounds">The final size.</param>
        /// <returns>The size used.</returns>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            this.IsArranged = true;
            return base.ArrangeOverride(arrangeBounds);
        }

        private static object CoerceSelectionStart(DependencyObject d, object baseValue)
        {
            var rangeBase = (DoubleRangeBase)d;
            var upper = Math.Max(rangeBase.Minimum, rangeBase.Maximum - rangeBase.MinimumRangeSpan);
            return Math.Max(rangeBase.Minimum, Math.Min(upper, (double)baseValue));
        }

        private static object CoerceSelectionEnd(DependencyObject d, object baseValue)
        {
            var rangeBase = (DoubleRangeBase)d;
            var start = rangeBase.SelectionStart;
            var upper = Math.Min(rangeBase.Maximum, start + rangeBase.MaximumRangeSpan);
            return Math.Min(upper, Math.Max(start + rangeBase.MinimumRangeSpan, (double)baseValue));
        }

        private static object CoerceMinimumRangeSpan(DependencyObject d, object baseValue)
        {
            return Math.Max(0.0, (double)baseValue);
        }

        private static object CoerceMaximumRangeSpan(DependencyObject d, object baseValue)
        {
            return Math.Max(((DoubleRangeBase)d).MinimumRangeSpan, (double)baseValue);
        }

        private static void OnSelectionStartPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeBase = (DoubleRangeBase)d;
            rangeBase.CoerceValue(SelectionEndProperty);
            rangeBase.OnSelectionStartChanged((double)e.OldValue, (double)e.NewValue);
        }

        private static void OnSelectionEndPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleRangeBase)d).OnSelectionEndChanged((double)e.OldValue, (double)e.NewValue);
        }

        private static void OnIsSelectionRangeEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DoubleRangeBase)d).OnIsSelectionRangeEnabledChanged();
        }

        private static void OnMinimumRangeSpanPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeBase = (DoubleRangeBase)d;
            rangeBase.CoerceValue(MaximumRangeSpanProperty);
            rangeBase.CoerceValue(SelectionStartProperty);
            rangeBase.CoerceValue(SelectionEndProperty);
            rangeBase.OnMinimumRangeSpanChanged((double)e.OldValue, (double)e.NewValue);
        }

        private static void OnMaximumRangeSpanPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rangeBase = (DoubleRangeBase)d;
            rangeBase.CoerceValue(SelectionEndProperty);
            rangeBase.OnMaximumRangeSpanChanged((double)e.OldValue, (double)e.NewValue);
        }

        private void NotifySelectionChanged()
        {
            if (this.isSettingSelection)
            {
                this.selectionChangedWhileSetting = true;
            }
            else
            {
                this.OnSelectionChanged();
            }
        }
    }
}

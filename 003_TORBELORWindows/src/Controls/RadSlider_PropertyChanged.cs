using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
namespace TORBELOR.Windows.Controls
{
    public partial class RadSlider
    {
        /// <summary>
        /// Sets the DeferredSelectionStart property.
        /// </summary>
        private double DeferredSelectionStart
        {
            get
            {
                return this.deferredSelectionStart;
            }

            set
            {
                if (this.deferredSelectionStart != value)
                {
                    this.deferredSelectionStart = Math.Max(Math.Min(Math.Max(value, this.DeferredSelectionEnd - this.MaximumRangeSpan), this.DeferredSelectionEnd - this.MinimumRangeSpan), this.Minimum);
                }
            }
        }

        /// <summary>
        /// Sets the DeferredSelectionEnd property.
        /// </summary>
        private double DeferredSelectionEnd
        {
            get
            {
                return this.deferredSelectionEnd;
            }

            set
            {
                if (this.deferredSelectionEnd != value)
                {
                    this.deferredSelectionEnd = Math.Min(Math.Min(Math.Max(value, this.DeferredSelectionStart + this.MinimumRangeSpan), this.DeferredSelectionStart + this.MaximumRangeSpan), this.Maximum);
                }
            }
        }

        /// <summary>
        /// Sets the DeferredValue property.
        /// </summary>
        private double DeferredValue
        {
            get
            {
                return this.deferredValue;
            }

            set
            {
                if (this.deferredValue != value && DoubleUtil.IsRealNumber(value))
                {
                    if (value < this.Minimum)
                    {
                        this.deferredValue = this.Minimum;
                        return;
                    }
                    else if (value > this.Maximum)
                    {
                        this.deferredValue = this.Maximum;
                        return;
                    }

                    this.deferredValue = value;
                }
            }
        }

        private bool IsSnapToTickEnabledResult
        {
            get
            {
                return this.IsSnapToTickEnabled && (this.TickFrequency > 0 || (this.Ticks != null && this.Ticks.Count > 0));
            }
        }

        /// <summary>
        /// Called when the Minimum property is changed - occurs after the MinimumChanged event.
        /// </summary>
        /// <param name="oldMinimum">Old Minimum value.</param>
        /// <param name="newMinimum">New Minimum value.</param>
        protected override void OnMinimumChanged(double oldMinimum, double newMinimum)
        {
            base.OnMinimumChanged(oldMinimum, newMinimum);
            UpdateTrackLayout();
            UpdateTicks();
        }

        /// <summary>
        /// Called when the Maximum property is changed - occurs after the MaximumChanged event.
        /// </summary>
        /// <param name="oldMaximum">Old Maximum value.</param>
        /// <param name="newMaximum">New Maximum value.</param>
        protected override void OnMaximumChanged(double oldMaximum, double newMaximum)
        {
            base.OnMaximumChanged(oldMaximum, newMaximum);
            this.UpdateTrackLayout();
            this.UpdateTicks();
        }

        /// <summary>
        /// Called when the SelectionStart property is changed. Occurs after the SelectionStartChanged.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnSelectionStartChanged(double oldValue, double newValue)
        {
            base.OnSelectionStartChanged(oldValue, newValue);
            if (!this.isDragging)
            {
                this.DeferredSelectionStart = newValue;
            }

            UpdateTrackLayout();
        }

        /// <summary>
        /// Called when the SelectionEnd property is changed. Occurs after the SelectionEndChanged.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnSelectionEndChanged(double oldValue, double newValue)
        {
            base.OnSelectionEndChanged(oldValue, newValue);
            if (!this.isDragging)
            {
                this.DeferredSelectionEnd = newValue;
            }

            UpdateTrackLayout();
        }

        /// <summary>
        /// Called when the MinimumRangeSpan property is changed. Occurs after the MinimumRangeSpanChanged.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnMinimumRangeSpanChanged(double oldValue, double newValue)
        {
            base.OnMinimumRangeSpanChanged(oldValue, newValue);
            UpdateTrackLayout();
        }

        /// <summary>
        /// Called when the value of the IsSelectionRange property is changed. Occurs after the IsSelectionRangeChanged.
        /// </summary>
        protected override void OnIsSelectionRangeEnabledChanged()
        {
            base.OnIsSelectionRangeEnabledChanged();
            this.deferredSelectionStart = this.SelectionStart;
            this.deferredSelectionEnd = this.SelectionEnd;

            ChangeVisualState();
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.UpdateTrackLayout();
                }));
        }

        /// <summary>
        /// Called when the orientation is changed.
        /// </summary>
        protected virtual void OnOrientationChanged()
        {
            ChangeVisualState();
            if (this.rangeMiddleThumb != null)
            {
                this.rangeMiddleThumb.Width = double.NaN;
            }
        }

        /// <summary>
        /// Called when the value of the MaximumRangeSpan property is changed. Occurs after the MaximumRangeSpanChanged.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected override void OnMaximumRangeSpanChanged(double oldValue, double newValue)
        {
            base.OnMaximumRangeSpanChanged(oldValue, newValue);
            UpdateTrackLayout();
        }

        
    }
}

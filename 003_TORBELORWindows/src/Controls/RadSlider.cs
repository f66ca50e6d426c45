using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Animation;
using TORBELOR.Windows.Controls.Slider;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a user intarface that lets you select from a range of values and it handles.
    /// The handles can be changed to a thick bewteen the start and the end value.
    /// </summary>
    [TORBELORToolboxCategory("Input")]
    [DefaultEvent(nameof(ValueChanged))]
    [DefaultProperty(nameof(Value))]
    [StyleTypedProperty(Property = "ThumbStyle", StyleTargetType = typeof(Thumb))]
    [StyleTypedProperty(Property = "AlternateThumbStyle", StyleTargetType = typeof(Thumb))]
    [StyleTypedProperty(Property = "SelectionMiddleThumbStyle", StyleTargetType = typeof(Thumb))]
    [StyleTypedProperty(Property = "DecreaseHandleStyle", StyleTargetType = typeof(RepeatButton))]
    [StyleTypedProperty(Property = "IncreaseHandleStyle", StyleTargetType = typeof(RepeatButton))]
    [StyleTypedProperty(Property = "RadTickBarStyle", StyleTargetType = typeof(RadTickBar))]
    [StyleTypedProperty(Property = "TrackStyle", StyleTargetType = typeof(ContentControl))]
    [Themable]
    public partial class RadSlider : DoubleRangeBase, ISupportInitialize
    {
        /// <summary>
        /// Creates the default style of the RadSlider.
        /// </summary>
        static RadSlider()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadSlider), new FrameworkPropertyMetadata(typeof(RadSlider)));
        }

        /// <summary>
        /// Initializes a new instance of the RadSlider class.
        /// </summary>
        public RadSlider()
        {
            TORBELORLicense.Verify(this);
            this.ResultTicks = new ObservableCollection<double>();
            this.LayoutUpdated += new EventHandler(RadSlider_LayoutUpdated);
        }

        /// <summary>
        /// Begins the BeginInit call.
        /// </summary>
        public override void BeginInit()
        {
            base.BeginInit();
            this.IsInitializing = true;
        }

        /// <summary>
        /// Ends the BeginInit call.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();
            this.IsInitializing = false;

            this.FixSelectionProperties();
            this.UpdateTrackLayout();
        }

        /// <summary>
        /// Recalculates the available track length when the layout changes.
        /// </summary>
        /// <param name="sender">The RadSlider.</param>
        /// <param name="e">EventArgs.</param>
        private void RadSlider_LayoutUpdated(object sender, EventArgs e)
        {
            double trackLength = 0;
            double thumbsLength = 0;

            if (this.track != null)
            {
                trackLength = Math.Min(this.track.ActualWidth, this.Orientation == Orientation.Horizontal ? this.ActualWidth : this.ActualHeight);
            }

            if (this.singleThumb != null && this.rangeStartThumb != null && this.rangeEndThumb != null)
            {
                if (this.IsSelectionRangeEnabled)
                {
                    thumbsLength = this.thumbVisibility != Visibility.Collapsed ? SliderExtensions.GetActualWidth(this.rangeStartThumb) + SliderExtensions.GetActualWidth(this.rangeEndThumb) : 0;
                    trackLength -= thumbsLength;
                }
                else
                {
                    thumbsLength = this.thumbVisibility != Visibility.Collapsed ? SliderExtensions.GetActualWidth(this.singleThumb) : 0;
                    trackLength -= thumbsLength;
                }
            }

            if (this.HandlesVisibility != Visibility.Collapsed)
            {
                double availableLength = double.MaxValue;
                if (this.decreaseButton != null && this.increaseButton != null)
                {
                    availableLength = this.Orientation == Orientation.Horizontal ? this.ActualWidth : this.ActualHeight;
                    var decreaseButtonLength = this.decreaseButton.Width + this.decreaseButton.Margin.Right + this.decreaseButton.Margin.Left;
                    var increaseButtonLength = this.increaseButton.Width + this.increaseButton.Margin.Right + this.increaseButton.Margin.Left;
                    availableLength -= decreaseButtonLength + increaseButtonLength + thumbsLength;
                }

                trackLength = Math.Min(trackLength, availableLength);
            }

            if (trackLength != this.baseTrackLength)
            {
                this.baseTrackLength = trackLength;
                this.UpdateTrackLayout();
            }
        }

        /// <summary>
        /// Changes the SelectionStart by the given delta.
        /// </summary>
        /// <param name="delta">Delta to change the selection start.</param>
        private void UpdateSelectionStart(double delta)
        {
            this.DeferredSelectionStart += delta;
            if (this.IsDeferredDraggingEnabled)
            {
                this.UpdateTrackLayout();
            }

            if (!this.IsDeferredDraggingEnabled || !this.isDragging)
            {
                this.SelectionStart = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionStart) : this.DeferredSelectionStart;
            }
        }

        /// <summary>
        /// Changes the SelectionEnd by the given delta.
        /// </summary>
        /// <param name="delta">Delta to change the selection end.</param>
        private void UpdateSelectionEnd(double delta)
        {
            this.DeferredSelectionEnd += delta;
            if (this.IsDeferredDraggingEnabled)
            {
                this.UpdateTrackLayout();
            }

            if (!this.IsDeferredDraggingEnabled || !this.isDragging)
            {
                this.SelectionEnd = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionEnd) : this.DeferredSelectionEnd;
            }
        }

        /// <summary>
        /// Moves the whole selection by the given delta, keeping it within the limits.
        /// </summary>
        /// <param name="delta">Delta to move the selection.</param>
        private void UpdateSelection(double delta)
        {
            var newStart = this.DeferredSelectionStart + delta;
            var newEnd = this.DeferredSelectionEnd + delta;
            double overflow;

            if (newStart < this.Minimum)
            {
                overflow = newStart - this.Minimum;
            }
            else if (newEnd > this.Maximum)
            {
                overflow = newEnd - this.Maximum;
            }
            else
            {
                overflow = 0;
            }

            this.deferredSelectionStart = newStart - overflow;
            this.deferredSelectionEnd = newEnd - overflow;

            if (!this.IsDeferredDraggingEnabled || !this.isDragging)
            {
                var start = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionStart) : this.DeferredSelectionStart;
                var end = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionEnd) : this.DeferredSelectionEnd;
                if (this.Selection.Start != start || this.Selection.End != end)
                {
                    this.Selection = new SelectionRange<double>(start, end);
                }
            }

            if (this.IsDeferredDraggingEnabled)
            {
                this.UpdateTrackLayout();
            }
        }

        /// <summary>
        /// Changes the Value by the given delta.
        /// </summary>
        /// <param name="delta">Delta to change the value.</param>
        private void UpdateValue(double delta)
        {
            this.DeferredValue += delta;
            if (!this.IsDeferredDraggingEnabled || !this.isDragging)
            {
                this.Value = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredValue) : this.DeferredValue;
                if (!this.isDragging)
                {
                    this.DeferredValue = this.Value;
                }
            }

            if (this.IsDeferredDraggingEnabled)
            {
                this.UpdateTrackLayout();
            }
        }

        /// <summary>
        /// Changes the Value or the selection by the given delta.
        /// </summary>
        /// <param name="delta">Delta to change with.</param>
        /// <param name="checkForMoveToPoint">Determines whether nothing should change when IsMoveToPointEnabled is set.</param>
        private void UpdateValue(double delta, bool checkForMoveToPoint)
        {
            this.deferredSelectionStart = this.SelectionStart;
            this.deferredSelectionEnd = this.SelectionEnd;

            if (!checkForMoveToPoint || !this.IsMoveToPointEnabled)
            {
                delta = this.GetValueBasedOnSnapping(delta);
                if (this.IsSelectionRangeEnabled)
                {
                    this.ChangeSelection(delta, false);
                }
                else
                {
                    this.UpdateValue(delta);
                }
            }
        }

        /// <summary>
        /// Occurs when a key is pressed over the SingleThumb.
        /// </summary>
        /// <param name="sender">SingleThumb.</param>
        /// <param name="e">KeyEventArgs.</param>
        private void SingleThumb_KeyDown(object sender, KeyEventArgs e)
        {
            var delta = GetDeltaByKey(e.Key);
            UpdateValue(delta);
        }

        /// <summary>
        /// Gets the delta based on the pressed key.
        /// </summary>
        /// <param name="key">Key from the event.</param>
        /// <returns>The delta that should be used.</returns>
        private double GetDeltaByKey(Key key)
        {
            double delta = 0;
            if (key == Key.Left || key == Key.Down)
            {
                delta = -this.SmallChange;
            }
            else if (key == Key.Right || key == Key.Up)
            {
                delta = this.SmallChange;
            }
            else if (key == Key.Home)
            {
                delta = this.Minimum - this.Maximum;
            }
            else if (key == Key.End)
            {
                delta = this.Maximum - this.Minimum;
            }
            else if (key == Key.PageUp)
            {
                delta = this.LargeChange;
            }
            else if (key == Key.PageDown)
            {
                delta = -this.LargeChange;
            }

            return this.GetValueBasedOnSnapping(delta);
        }

        /// <summary>
        /// Occurs when the left mouse button is pressed over one of the thumbs.
        /// </summary>
        /// <param name="sender">Thumb whose left mouse button was pressed.</param>
        /// <param name="e">MouseButtonEventArgs.</param>
        private void Thumb_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var thumb = sender as Thumb;
            if (thumb != null)
            {
                thumb.Focus();
            }
        }

        /// <summary>
        /// Occurs when the left mouse button is released over the rangeMidleThumb.
        /// </summary>
        /// <param name="sender">Thumb whose left mouse button was released.</param>
        /// <param name="e">MouseButtonEventArgs.</param>
        private void Thumb_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var thumb = sender as Thumb;
            if (thumb != null && thumb == this.rangeMiddleThumb && this.IsSelectionRangeEnabled)
            {
                if (this.MiddleThumbClickMode == MiddleThumbClickMode.DecreaseNearestThumb)
                {
                    if (!wasMiddleThumbDragInitiated)
                    {
                        if (e.GetPosition(thumb).X > thumb.ActualWidth / 2)
                        {
                            UpdateSelectionEnd(-this.LargeChange);
                        }
                        else
                        {
                            UpdateSelectionStart(this.LargeChange);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the left mouse button is pressed over one of the large buttons.
        /// </summary>
        /// <param name="sender">Large button whose left mouse button was pressed.</param>
        /// <param name="e">MouseButtonEventArgs.</param>
        private void LargeButtonMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.IsMoveToPointEnabled)
            {
                this.IsUserManipulationInProgress = true;
                try
                {
                    var point = e.GetPosition(this.largeDecrease);
                    var x = point.X;
                    if (this.IsSelectionRangeEnabled && this.rangeStartThumb != null && this.rangeEndThumb != null)
                    {
                        var value = this.Minimum + (x - (this.rangeStartThumb.ActualWidth + this.rangeEndThumb.ActualWidth) / 2) * (this.Maximum - this.Minimum) / this.baseTrackLength;
                        if (value < this.SelectionStart)
                        {
                            this.DeferredSelectionStart = value;
                            this.SelectionStart = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionStart) : value;
                        }
                        else
                        {
                            this.DeferredSelectionEnd = value;
                            this.SelectionEnd = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionEnd) : value;
                        }
                    }
                    else if (this.singleThumb != null)
                    {
                        var value = this.Minimum + (x - this.singleThumb.ActualWidth / 2) * (this.Maximum - this.Minimum) / this.baseTrackLength - this.DeferredValue;
                        this.UpdateValue(value);
                        this.DeferredValue = this.Value;
                    }
                }
                finally
                {
                    this.IsUserManipulationInProgress = false;
                }
            }
        }

        /// <summary>
        /// Occurs when the LargeDecreaseButton's Click is triggered.
        /// </summary>
        /// <param name="sender">LargeDecreaseButton whose click was triggered.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void LargeDecreaseClick(object sender, RoutedEventArgs e)
        {
            UpdateValue(-this.LargeChange, true);
        }

        /// <summary>
        /// Occurs when the LargeIncreaseButton's Click is triggered.
        /// </summary>
        /// <param name="sender">LargeIncreaseButton whose click was triggered.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void LargeIncreaseClick(object sender, RoutedEventArgs e)
        {
            UpdateValue(this.LargeChange, true);
        }

        /// <summary>
        /// Occurs when the DecreaseButton is clicked.
        /// </summary>
        /// <param name="sender">DecreaseButton clicked.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void DecreaseHandleClick(object sender, RoutedEventArgs e)
        {
            UpdateValue(-this.SmallChange, false);
        }

        /// <summary>
        /// Occurs when the IncreaseButton is clicked.
        /// </summary>
        /// <param name="sender">IncreaseButton clicked.</param>
        /// <param name="e">RoutedEventArgs.</param>
        private void IncreaseHandleClick(object sender, RoutedEventArgs e)
        {
            UpdateValue(this.SmallChange, false);
        }

        /// <summary>
        /// Occurs when one of the thumbs starts dragging.
        /// </summary>
        /// <param name="sender">Thumb whose drag started.</param>
        /// <param name="e">DragStartedEventArgs.</param>
        private void ThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            this.wasMiddleThumbDragInitiated = false;
            this.isDragging = true;
            this.IsUserManipulationInProgress = true;
            this.deferredSelectionStart = this.SelectionStart;
            this.deferredSelectionEnd = this.SelectionEnd;
            this.deferredValue = this.Value;

            OnDragStarted(e);
        }

        /// <summary>
        /// Occurs when a SingleThumb position changes.
        /// </summary>
        /// <param name="sender">SingleThumb whose value changed.</param>
        /// <param name="e">DragDeltaEventArgs.</param>
        private void SingleThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var delta = GetRelativeOffset(e.HorizontalChange, this.Value, this.DeferredValue);
            UpdateValue(delta);

            OnDragDelta(e);
        }

        /// <summary>
        /// Occurs when the left thumb of a SelectionRange changes.
        /// </summary>
        /// <param name="sender">SelectionStart Thumb whose value changed.</param>
        /// <param name="e">DragDeltaEventArgs.</param>
        private void RangeStartThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var delta = GetRelativeOffset(e.HorizontalChange, this.SelectionStart, this.DeferredSelectionStart);
            UpdateSelectionStart(delta);

            OnDragDelta(e);
        }

        /// <summary>
        /// Occurs when the right thumb of a SelectionRange changes.
        /// </summary>
        /// <param name="sender">SelectionEnd Thumb whose value changed.</param>
        /// <param name="e">DragDeltaEventArgs.</param>
        private void RangeEndThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            var delta = GetRelativeOffset(e.HorizontalChange, this.SelectionEnd, this.DeferredSelectionEnd);
            UpdateSelectionEnd(delta);

            OnDragDelta(e);
        }

        /// <summary>
        /// Occurs when the middle thumb of a SelectionRange changes.
        /// </summary>
        /// <param name="sender">SelectionMiddle Thumb whose value changed.</param>
        /// <param name="e">DragDeltaEventArgs.</param>
        private void RangeMiddleThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            this.wasMiddleThumbDragInitiated = true;
            var delta = GetRelativeOffset(e.HorizontalChange, this.SelectionStart, this.DeferredSelectionStart);
            ChangeSelection(delta, true);

            OnDragDelta(e);
        }

        /// <summary>
        /// Occurs when the dragging of one of the thumbs stops.
        /// </summary>
        /// <param name="sender">Thumb whose drag ended.</param>
        /// <param name="e">DragCompletedEventArgs.</param>
        private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (this.IsSelectionRangeEnabled)
            {
                this.deferredSelectionStart = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionStart) : this.DeferredSelectionStart;
                this.deferredSelectionEnd = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredSelectionEnd) : this.DeferredSelectionEnd;
            }
            else
            {
                this.DeferredValue = this.IsSnapToTickEnabledResult ? this.SnapToTick(this.DeferredValue) : this.DeferredValue;
            }

            if (this.IsDeferredDraggingEnabled)
            {
                if (this.IsSelectionRangeEnabled)
                {
                    this.Selection = new SelectionRange<double>(this.DeferredSelectionStart, this.DeferredSelectionEnd);
                }
                else
                {
                    this.Value = this.DeferredValue;
                }

                this.UpdateTrackLayout();
            }

            this.isDragging = false;
            this.IsUserManipulationInProgress = false;
            OnDragCompleted(e);
        }

        /// <summary>
        /// Triggers the RadSlider DragStarted event.
        /// </summary>
        /// <param name="e">DragStartedEventArgs holdings that will be used.</param>
        private void OnDragStarted(DragStartedEventArgs e)
        {
            var handler = DragStarted;
            if (handler != null)
            {
                var args = new RadDragStartedEventArgs(e.HorizontalOffset, e.VerticalOffset, this.Value, this.SelectionStart, this.SelectionEnd);
                handler(this, args);
            }
        }

        /// <summary>
        /// Triggers the RadSlider DragDelta event.
        /// </summary>
        /// <param name="e">DragDeltaEventArgs holdings that will be used.</param>
        private void OnDragDelta(DragDeltaEventArgs e)
        {
            var handler = DragDelta;
            if (handler != null)
            {
                var args = new RadDragDeltaEventArgs(e.HorizontalChange, e.VerticalChange, this.Value, this.SelectionStart, this.SelectionEnd);
                handler(this, args);
            }
        }

        /// <summary>
        /// Triggers the RadSlider DragCompleted event.
        /// </summary>
        /// <param name="e">DragCompletedEventArgs holdings that will be used.</param>
        private void OnDragCompleted(DragCompletedEventArgs e)
        {
            var handler = DragCompleted;
            if (handler != null)
            {
                var args = new RadDragCompletedEventArgs(e.HorizontalChange, e.VerticalChange, this.Value, this.SelectionStart, this.SelectionEnd, e.Canceled);
                handler(this, args);
            }
        }

        /// <summary>
        /// Gets the value of the RadSlider with the rounded value for snapping if this option is turned on.
        /// </summary>
        /// <param name="value">Defines the value to get.</param>
        /// <returns>Returns the value based on the RadSlider value and its IsSnapToTickEnabled property.</returns>
        private double GetValueBasedOnSnapping(double value)
        {
            if (!this.isDragging && this.IsSnapToTickEnabledResult)
            {
                if (value > 0)
                {
                    value = Math.Max(this.TickFrequency, value);
                }
                else if (value < 0)
                {
                    value = Math.Min(-this.TickFrequency, value);
                }
            }

            return value;
        }

        /// <summary>
        /// Gets the relative distance depending on the track length.
        /// </summary>
        /// <param name="offset">Offset in pixels to based on which to calculate the relative offset.</param>
        /// <param name="value">Current relevant RadSlider value.</param>
        /// <param name="internalValue">Current relevant RadSlider internal value.</param>
        /// <returns>The relative distance of the distance given based on the relative slider track length.</returns>
        private double GetRelativeOffset(double offset, double value, double internalValue)
        {
            if (this.baseTrackLength == 0 || double.IsInfinity(this.baseTrackLength) || double.IsNaN(this.baseTrackLength))
            {
                return 0;
            }

            var delta = offset * (this.Maximum - this.Minimum) / this.baseTrackLength;
            if (this.IsSnapToTickEnabledResult && !this.IsDeferredDraggingEnabled)
            {
                delta = value + delta - internalValue;
            }

            return delta;
        }

        /// <summary>
        /// Updates the SelectionStart or the SelectionEnd depending wether it's from a drag operation and whether StepAction is ChangeRange.
        /// </summary>
        /// <param name="delta">Delta to change the selection.</param>
        /// <param name="isFromDragging">Determines wether the change is from a drag operation.</param>
        private void ChangeSelection(double delta, bool isFromDragging)
        {
            if (this.StepAction == StepAction.ChangeRange && !isFromDragging)
            {
                if (delta < 0)
                {
                    this.UpdateSelectionStart(delta);
                }
                else
                {
                    this.UpdateSelectionEnd(delta);
                }
            }
            else
            {
                this.UpdateSelection(delta);
            }
        }
        /// <summary>
        /// Snaps the value to tick.
        /// </summary>
        /// <param name="value">Value to snap.</param>
        /// <returns>Value snapped.</returns>
        private double SnapToTick(double value)
        {
            double lowerLimit = this.Minimum;
            double upperLimit = this.Maximum;

            if (this.TickFrequency > 0)
            {
                lowerLimit = this.Minimum + Math.Round((value - this.Minimum) / this.TickFrequency) * this.TickFrequency;
                upperLimit = Math.Min(this.Maximum, lowerLimit + this.TickFrequency);
            }
            else if (this.Ticks != null && this.Ticks.Count > 0)
            {
                for (int i = 0; i < this.Ticks.Count; i++)
                {
                    double tick = this.Ticks[i];
                    if (DoubleUtil.AreClose(tick, value))
                    {
                        return value;
                    }
                    else if (DoubleUtil.LessThan(tick, value) && DoubleUtil.GreaterThan(tick, lowerLimit))
                    {
                        lowerLimit = tick;
                    }
                    else if (DoubleUtil.GreaterThan(tick, value) && DoubleUtil.LessThan(tick, upperLimit))
                    {
                        upperLimit = tick;
                    }
                }
            }

            value = DoubleUtil.GreaterThan(value, ((lowerLimit + upperLimit) * 0.5)) ? upperLimit : lowerLimit;
            return value;
        }
    }
}

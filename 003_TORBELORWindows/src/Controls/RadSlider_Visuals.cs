/*
 * Connects the control template's parts to the slider's input handlers and sends keyboard and
 * mouse-wheel input to whichever thumb has focus. It keeps the deferred value in step with
 * committed changes, moves the control into visual states for enabled state, orientation, thumb
 * mode and tick placement, and sizes the track parts from the current value. The handlers and
 * UpdateTrackLayout share the template-part fields, isDragging, thumbVisibility and the
 * baseTrackLength that the layout-updated handler measures. Track sizing needs OnApplyTemplate to
 * have found the parts first, and it does nothing while the control is initializing.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Animation;
using TORBELOR.Windows.Controls.Slider;

namespace TORBELOR.Windows.Controls
{
    public partial class RadSlider
    {
        /// <summary>
        /// This event is triggered when dragging of any of the slider thumbs is started.
        /// </summary>
        public event EventHandler<RadDragStartedEventArgs> DragStarted;

        /// <summary>
        /// This event is triggered when an action caused the slider thumbs to change their position during dragging operation.
        /// </summary>
        public event EventHandler<RadDragDeltaEventArgs> DragDelta;

        /// <summary>
        /// This event is triggered when dragging of any of the slider thumbs is completed.
        /// </summary>
        public event EventHandler<RadDragCompletedEventArgs> DragCompleted;

        /// <summary>
        /// Called when the RadSlider template is applied. Attaches to the Thumbs drag events.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Before fetching new parts, unhook every handler from the previous template's parts.
            // Otherwise a reapplied template would leave handlers on the old parts and subscribe
            // twice. Removing a freshly created delegate works because delegates compare equal by
            // target and method.
            if (this.singleThumb != null)
            {
                this.singleThumb.DragStarted -= new DragStartedEventHandler(ThumbDragStarted);
                this.singleThumb.DragDelta -= new DragDeltaEventHandler(SingleThumbDragDelta);
                this.singleThumb.DragCompleted -= new DragCompletedEventHandler(ThumbDragCompleted);
            }

            if (this.rangeStartThumb != null)
            {
                this.rangeStartThumb.DragStarted -= new DragStartedEventHandler(ThumbDragStarted);
                this.rangeStartThumb.DragDelta -= new DragDeltaEventHandler(RangeStartThumbDragDelta);
                this.rangeStartThumb.DragCompleted -= new DragCompletedEventHandler(ThumbDragCompleted);
            }

            if (this.rangeMiddleThumb != null)
            {
                this.rangeMiddleThumb.DragStarted -= new DragStartedEventHandler(ThumbDragStarted);
                this.rangeMiddleThumb.DragDelta -= new DragDeltaEventHandler(RangeMiddleThumbDragDelta);
                this.rangeMiddleThumb.DragCompleted -= new DragCompletedEventHandler(ThumbDragCompleted);

                // The button-up handler was added through AddHandler, so it has to be removed
                // through RemoveHandler rather than with -=.
                this.rangeMiddleThumb.RemoveHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(Thumb_MouseLeftButtonUp));
            }

            if (this.rangeEndThumb != null)
            {
                this.rangeEndThumb.DragStarted -= new DragStartedEventHandler(ThumbDragStarted);
                this.rangeEndThumb.DragDelta -= new DragDeltaEventHandler(RangeEndThumbDragDelta);
                this.rangeEndThumb.DragCompleted -= new DragCompletedEventHandler(ThumbDragCompleted);
            }

            if (this.largeDecrease != null)
            {
                this.largeDecrease.Click -= new RoutedEventHandler(LargeDecreaseClick);
                this.largeDecrease.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(LargeButtonMouseLeftButtonDown));
            }

            if (this.largeIncrease != null)
            {
                this.largeIncrease.Click -= new RoutedEventHandler(LargeIncreaseClick);
                this.largeIncrease.RemoveHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(LargeButtonMouseLeftButtonDown));
            }

            if (this.increaseButton != null)
            {
                this.increaseButton.Click -= new RoutedEventHandler(IncreaseHandleClick);
            }

            if (this.decreaseButton != null)
            {
                this.decreaseButton.Click -= new RoutedEventHandler(DecreaseHandleClick);
            }

            // GetTemplateChild with "as" gives null when a part is missing or has the wrong type.
            // Every part is optional, and all later code null-checks these fields.
            this.largeDecrease = this.GetTemplateChild("LargeDecreaseButton") as System.Windows.Controls.Primitives.RepeatButton;
            this.largeIncrease = this.GetTemplateChild("LargeIncreaseButton") as System.Windows.Controls.Primitives.RepeatButton;
            this.singleThumb = this.GetTemplateChild("SingleThumbHost") as Thumb;
            this.decreaseButton = this.GetTemplateChild("DecreaseButton") as System.Windows.Controls.Primitives.RepeatButton;
            this.increaseButton = this.GetTemplateChild("IncreaseButton") as System.Windows.Controls.Primitives.RepeatButton;
            this.rangeStartThumb = this.GetTemplateChild("RangeStartThumb") as Thumb;
            this.rangeMiddleThumb = this.GetTemplateChild("RangeMiddleThumb") as Thumb;
            this.rangeEndThumb = this.GetTemplateChild("RangeEndThumb") as Thumb;
            this.topTickBar = this.GetTemplateChild("TopTickBar") as RadTickBar;
            this.bottomTickBar = this.GetTemplateChild("BottomTickBar") as RadTickBar;
            this.track = this.GetTemplateChild("Track") as FrameworkElement;


            if (this.singleThumb != null)
            {
                this.singleThumb.DragStarted += new DragStartedEventHandler(ThumbDragStarted);
                this.singleThumb.DragDelta += new DragDeltaEventHandler(SingleThumbDragDelta);
                this.singleThumb.DragCompleted += new DragCompletedEventHandler(ThumbDragCompleted);
                // The final argument is true so the handler still runs after the thumb has already
                // marked the mouse-down as handled. Clicking a thumb then focuses it, which
                // decides where keyboard and wheel input go.
                this.singleThumb.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.Thumb_MouseLeftButtonDown), true);
            }

            if (this.rangeStartThumb != null)
            {
                this.rangeStartThumb.DragStarted += new DragStartedEventHandler(ThumbDragStarted);
                this.rangeStartThumb.DragDelta += new DragDeltaEventHandler(RangeStartThumbDragDelta);
                this.rangeStartThumb.DragCompleted += new DragCompletedEventHandler(ThumbDragCompleted);
                this.rangeStartThumb.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.Thumb_MouseLeftButtonDown), true);
            }

            if (this.rangeMiddleThumb != null)
            {
                this.rangeMiddleThumb.DragStarted += new DragStartedEventHandler(ThumbDragStarted);
                this.rangeMiddleThumb.DragDelta += new DragDeltaEventHandler(RangeMiddleThumbDragDelta);
                this.rangeMiddleThumb.DragCompleted += new DragCompletedEventHandler(ThumbDragCompleted);
                this.rangeMiddleThumb.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.Thumb_MouseLeftButtonDown), true);
                // Only the middle thumb listens for button-up. Thumb_MouseLeftButtonUp uses it to
                // shrink the range from the nearer side when the thumb is clicked without being
                // dragged.
                this.rangeMiddleThumb.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(this.Thumb_MouseLeftButtonUp), true);
            }

            if (this.rangeEndThumb != null)
            {
                this.rangeEndThumb.DragStarted += new DragStartedEventHandler(ThumbDragStarted);
                this.rangeEndThumb.DragDelta += new DragDeltaEventHandler(RangeEndThumbDragDelta);
                this.rangeEndThumb.DragCompleted += new DragCompletedEventHandler(ThumbDragCompleted);
                this.rangeEndThumb.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.Thumb_MouseLeftButtonDown), true);
            }

            if (this.largeDecrease != null)
            {
                this.largeDecrease.Click += new RoutedEventHandler(LargeDecreaseClick);
                // Click steps the value by LargeChange. The mouse-down handler does move-to-point.
                // When IsMoveToPointEnabled is set, the Click path passes true for
                // checkForMoveToPoint and changes nothing, so only one of the two applies.
                this.largeDecrease.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.LargeButtonMouseLeftButtonDown), true);
            }

            if (this.largeIncrease != null)
            {
                this.largeIncrease.Click += new RoutedEventHandler(LargeIncreaseClick);
                this.largeIncrease.AddHandler(UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(this.LargeButtonMouseLeftButtonDown), true);
            }

            if (this.increaseButton != null)
            {
                this.increaseButton.Click += new RoutedEventHandler(IncreaseHandleClick);
            }

            if (this.decreaseButton != null)
            {
                this.decreaseButton.Click += new RoutedEventHandler(DecreaseHandleClick);
            }

            // Runs after the parts are assigned, so the new parts get their widths and margins and
            // the template starts in the correct visual states.
            UpdateTrackLayout();
            ChangeVisualState();
        }

        /// <summary>
        /// Handles the keyDown event.
        /// </summary>
        /// <param name="key">Clicked key.</param>
        /// <returns>True if the event can be handeld.</returns>
        internal bool HandleKeyDown(Key key)
        {
            // Keys that GetDeltaByKey does not map give a delta of 0. Snapping leaves 0 unchanged,
            // so such keys move nothing.
            var delta = GetDeltaByKey(key);

            bool isHandeled = true;
            // The flag stays set only while the update runs. The finally block clears it even if
            // an update throws.
            this.IsUserManipulationInProgress = true;

            try
            {
                // The focused thumb decides what changes. The middle thumb moves the whole
                // selection, the start and end thumbs move one edge, and the single thumb moves
                // Value.
                if (this.rangeMiddleThumb != null && this.rangeMiddleThumb.IsFocused)
                {
                    UpdateSelection(delta);
                }
                else if (this.rangeStartThumb != null && this.rangeStartThumb.IsFocused)
                {
                    UpdateSelectionStart(delta);
                }
                else if (this.rangeEndThumb != null && this.rangeEndThumb.IsFocused)
                {
                    UpdateSelectionEnd(delta);
                }
                else if (this.singleThumb != null && this.singleThumb.IsFocused)
                {
                    UpdateValue(delta);
                }
                else
                {
                    isHandeled = false;
                }

                // Reports the key as handled only when a thumb had focus and the key mapped to a
                // non-zero delta. Other keys, such as Tab, reach the base handler unhandled.
                return isHandeled && delta != 0;
            }
            finally
            {
                this.IsUserManipulationInProgress = false;
            }
        }

        /// <summary>
        /// Called when the value changes, occurs after the ValueChanged event.
        /// </summary>
        /// <param name="oldValue">Old RadSlider value.</param>
        /// <param name="newValue">New RadSlider value.</param>
        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);

            // While dragging, DeferredValue holds the unsnapped, accumulated drag position.
            // Overwriting it with a snapped Value would lose the fractional movement between
            // ticks.
            if (!this.isDragging)
            {
                this.DeferredValue = newValue;
            }

            // Every value change resizes the track parts, including changes made from outside the
            // control.
            UpdateTrackLayout();
        }

        /// <summary>
        /// Updates the visual state of the RadSlider.
        /// </summary>
        protected virtual void ChangeVisualState()
        {
            // Whether transitions are used follows the global animation setting.
            this.ChangeVisualState(AnimationManager.IsGlobalAnimationEnabled);
        }

        /// <summary>
        ///  Called when the value of the IsFocused property changes. 
        /// </summary>
        protected virtual void OnIsFocusedChanged()
        {
            ChangeVisualState();
        }

        /// <summary>
        /// Called before the KeyDown event occurs.
        /// </summary>
        /// <param name="e">Raised event data.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Handled is set before calling the base method, so the base sees the result of the
            // slider's own handling.
            e.Handled = this.HandleKeyDown(e.Key);
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Called before the OnMouseWheel event occurs.
        /// </summary>
        /// <param name="e">Raised event data.</param>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            // When the wheel is disabled the method returns without calling the base method.
            if (!this.IsMouseWheelEnabled)
            {
                return;
            }

            this.IsUserManipulationInProgress = true;
            try
            {
                // Math.Sign turns any wheel delta into -1, 0 or 1, so one notch moves one
                // SmallChange whatever the delta's size. For example, a delta of 120 with
                // SmallChange 1 gives 1. With snapping on and no drag in progress, that becomes at
                // least TickFrequency, so 5 if TickFrequency is 5.
                double delta = this.GetValueBasedOnSnapping(Math.Sign(e.Delta) * this.SmallChange);

                // Uses the same focus routing as HandleKeyDown. If no thumb is focused, nothing
                // changes.
                if (this.rangeMiddleThumb != null && this.rangeMiddleThumb.IsFocused)
                {
                    UpdateSelection(delta);
                }
                else if (this.rangeStartThumb != null && this.rangeStartThumb.IsFocused)
                {
                    UpdateSelectionStart(delta);
                }
                else if (this.rangeEndThumb != null && this.rangeEndThumb.IsFocused)
                {
                    UpdateSelectionEnd(delta);
                }
                else if (this.singleThumb != null && this.singleThumb.IsFocused)
                {
                    UpdateValue(delta);
                }
            }
            finally
            {
                this.IsUserManipulationInProgress = false;
            }

            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Called to initialize the RadSlider common properties.
        /// </summary>
        /// <param name="e">Raised event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Registers the default style key with StyleManager once the control has initialized.
            StyleManager.SetDefaultStyleKey(this, typeof(RadSlider));
        }

        /// <summary>
        /// Updates the visual state.
        /// </summary>
        /// <param name="useTransitions">Indicates if visual state transition should be used.</param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            if (this.IsEnabled)
            {
                VisualStateManager.GoToState(this, "Normal", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "Disabled", useTransitions);
            }

            // Combines the two settings into one state name, for example "ReversedHorizontal", or
            // "Vertical" when the direction is not reversed.
            var orientationState = this.IsDirectionReversed ? "Reversed" : string.Empty;
            orientationState += this.Orientation.ToString();

            VisualStateManager.GoToState(this, orientationState, useTransitions);

            if (this.IsSelectionRangeEnabled)
            {
                VisualStateManager.GoToState(this, "RangeThumbs", useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, "SingleThumb", useTransitions);
            }

            // The tick-placement states always use transitions, whatever useTransitions says.
            switch (this.TickPlacement)
            {
                case TickPlacement.None:
                    VisualStateManager.GoToState(this, "NoneTicks", true);
                    break;

                case TickPlacement.TopLeft:
                    VisualStateManager.GoToState(this, "TopTicks", true);
                    break;

                case TickPlacement.BottomRight:
                    VisualStateManager.GoToState(this, "BottomTicks", true);
                    break;

                case TickPlacement.Both:
                    VisualStateManager.GoToState(this, "BothTicks", true);
                    break;
                default: 
                    break;
            }
        }

        /// <summary>
        /// Updates the track layout.
        /// </summary>
        protected virtual void UpdateTrackLayout()
        {
            // Skipped between BeginInit and EndInit. EndInit calls this method itself once
            // initialization ends.
            if (this.IsInitializing)
            {
                return;
            }

            var range = this.Maximum - this.Minimum;
            // A zero or negative range would make the pixels-per-unit multiplier divide by zero or
            // turn negative, so nothing is sized.
            if (range <= 0)
            {
                return;
            }

            double currentValue = 0;
            Thickness visiblePartOfThumb = new Thickness();
            double multiplier = 1;


            if (this.IsSelectionRangeEnabled)
            {
                // In range mode, sizing waits until the control has been arranged.
                if (!this.IsArranged)
                {
                    return;
                }

                // With deferred dragging, the parts follow the deferred drag positions. Otherwise
                // they follow the committed selection.
                currentValue = this.IsDeferredDraggingEnabled ? this.DeferredSelectionStart : this.SelectionStart;

                var currentValue2 = this.IsDeferredDraggingEnabled ? this.DeferredSelectionEnd : this.SelectionEnd;

                if (this.rangeStartThumb != null && this.rangeEndThumb != null && this.rangeMiddleThumb != null)
                {
                    var leftThumbWidth = this.thumbVisibility != Visibility.Collapsed ? this.rangeStartThumb.ActualWidth : 0;
                    var rightThumbWidth = this.thumbVisibility != Visibility.Collapsed ? this.rangeEndThumb.ActualWidth : 0;

                    // The multiplier is pixels per value unit. For example, baseTrackLength 200
                    // over a range of 100 gives 2.
                    multiplier = this.baseTrackLength / range;
                    visiblePartOfThumb = new Thickness(leftThumbWidth, 0, rightThumbWidth, 0);

                    // Each edge is rounded separately before subtracting, so the middle thumb's
                    // width matches the rounded pixel positions of both edges. For example, with
                    // start 20, end 50 and multiplier 2, the width is 100 - 40 = 60. Math.Max
                    // keeps the width from going negative.
                    this.rangeMiddleThumb.Width = Math.Max(0, Math.Round(currentValue2 * multiplier) - Math.Round(currentValue * multiplier));
                }
            }
            else
            {
                currentValue = this.IsDeferredDraggingEnabled ? this.DeferredValue : this.Value;

                if (this.singleThumb != null)
                {
                    var thumbOffset = this.thumbVisibility != Visibility.Collapsed ? this.singleThumb.ActualWidth : 0;

                    multiplier = this.baseTrackLength / range;
                    // For a single thumb, the tick bars are inset by half the thumb's width on
                    // each side. The outer ticks then line up with the thumb's center at Minimum
                    // and Maximum.
                    visiblePartOfThumb = new Thickness(thumbOffset / 2, 0, thumbOffset / 2, 0);
                }
            }

            if (this.bottomTickBar != null)
            {
                // The same inset is applied to both tick bars, and a collapsed thumb gives zero
                // inset.
                this.bottomTickBar.Margin = visiblePartOfThumb;
            }

            if (this.topTickBar != null)
            {
                this.topTickBar.Margin = visiblePartOfThumb;
            }

            if (this.largeDecrease != null)
            {
                // largeDecrease gets the rounded pixel distance from Minimum to the current value.
                // For example, with Minimum 0, value 30 and multiplier 2, the width is 60. If the
                // thumbs needed for the current mode are missing, the multiplier stays 1 and the
                // width equals the value distance itself.
                this.largeDecrease.Width = Math.Max(0, Math.Round(currentValue * multiplier) - Math.Round(this.Minimum * multiplier));
            }
        }

        /// <summary>
        /// Returns class-specific AutomationPeer subclass to be used for the UI automation infrastructure.
        /// </summary>
        /// <returns>The class-specific subclass that is to be used for the UI automation infrastructure.</returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // UI automation reads the slider through RadSliderAutomationPeer.
            return new RadSliderAutomationPeer(this);
        }
    }
}

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TORBELOR.Windows.Controls.Slider;
using TORBELOR.Windows.Data;

namespace TORBELOR.Windows.Controls
{
    public partial class RadSlider
    {
        /// <summary>
        /// Identifies the <see cref="EnableSideTicks"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty EnableSideTicksProperty = DependencyProperty.Register(nameof(EnableSideTicks), typeof(bool), typeof(RadSlider), new PropertyMetadata(true, OnEnableSiteTicksPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="HandlesVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HandlesVisibilityProperty = DependencyProperty.Register(nameof(HandlesVisibility), typeof(Visibility), typeof(RadSlider), new PropertyMetadata(Visibility.Collapsed, OnHandlesVisibilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsDirectionReversed"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDirectionReversedProperty = DependencyProperty.Register(nameof(IsDirectionReversed), typeof(bool), typeof(RadSlider), new PropertyMetadata(OnIsDirectionReversedPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsMoveToPointEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMoveToPointEnabledProperty = DependencyProperty.Register(nameof(IsMoveToPointEnabled), typeof(bool), typeof(RadSlider), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="StepAction"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty StepActionProperty = DependencyProperty.Register(nameof(StepAction), typeof(StepAction), typeof(RadSlider), new PropertyMetadata(StepAction.ChangeRange));

        /// <summary>
        /// Identifies the <see cref="TickTemplateSelector"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickTemplateSelectorProperty = DependencyProperty.Register(nameof(TickTemplateSelector), typeof(DataTemplateSelector), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="TickTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickTemplateProperty = DependencyProperty.Register(nameof(TickTemplate), typeof(DataTemplate), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="Ticks"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TicksProperty = DependencyProperty.Register(nameof(Ticks), typeof(DoubleCollection), typeof(RadSlider), new PropertyMetadata(OnTicksPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="TickPlacement"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickPlacementProperty = DependencyProperty.Register(nameof(TickPlacement), typeof(TickPlacement), typeof(RadSlider), new PropertyMetadata(OnTickPlacementPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="TickFrequency"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickFrequencyProperty = DependencyProperty.Register(nameof(TickFrequency), typeof(double), typeof(RadSlider), new PropertyMetadata(OnTickFrequencyPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsMouseWheelEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMouseWheelEnabledProperty = DependencyProperty.Register(nameof(IsMouseWheelEnabled), typeof(bool), typeof(RadSlider), new PropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="Orientation"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(RadSlider), new PropertyMetadata(Orientation.Horizontal, OnOrientationPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="IsSnapToTickEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsSnapToTickEnabledProperty = DependencyProperty.Register(nameof(IsSnapToTickEnabled), typeof(bool), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="RepeatInterval"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RepeatIntervalProperty = DependencyProperty.Register(nameof(RepeatInterval), typeof(int), typeof(RadSlider), new PropertyMetadata(250));

        /// <summary>
        /// Identifies the <see cref="ThumbVisibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThumbVisibilityProperty = DependencyProperty.Register(nameof(ThumbVisibility), typeof(Visibility), typeof(RadSlider), new PropertyMetadata(Visibility.Visible, OnThumbVisivilityPropertyChanged));

        /// <summary>
        /// Identifies the <see cref="Delay"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DelayProperty = DependencyProperty.Register(nameof(Delay), typeof(int), typeof(RadSlider), new PropertyMetadata(250));

        /// <summary>
        /// Identifies the <see cref="IsDeferredDraggingEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsDeferredDraggingEnabledProperty = DependencyProperty.Register(nameof(IsDeferredDraggingEnabled), typeof(bool), typeof(RadSlider), new PropertyMetadata(false, OnIsDeferredDraggingEnabledPropertyChanged));

        /// <summary>
        /// Determines if a tick should be added on every SideTick too.
        /// </summary>
        private static void OnEnableSiteTicksPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadSlider slider)
            {
                slider.UpdateTicks();
            }

        }

        /// <summary>
        /// Determines if the visibility of the handles should be changed.
        /// </summary>
        private static void OnHandlesVisibilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadSlider slider)
            {
                slider.UpdateTrackLayout();
            }
        }

        #region IsDirectionReversed

        /// <summary>
        /// IsDirectionReversedProperty property changed handler.
        /// </summary>
        /// <param name="d">RadSlider that changed its IsDirectionReversed.</param>
        /// <param name="e">BooleanDependencyPropertyChangedEventArgs.</param>
        private static void OnIsDirectionReversedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadSlider slider)
            {
                slider.ChangeVisualState();
                slider.UpdateTrackLayout();
            }
        }

        #endregion

        #region Orientation

        /// <summary>
        /// OrientationProperty property changed handler.
        /// </summary>
        /// <param name="d">RadSlider that changed its Orientation.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnOrientationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadSlider slider)
            {
                slider.OnOrientationChanged();
            }
        }

        #endregion

        #region IsDeferredDraggingEnabled

        /// <summary>
        /// IsDeferredDraggingEnabledProperty property changed handler.
        /// </summary>
        /// <param name="d">RadSlider that changed its IsDeferredDraggingEnabled.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnIsDeferredDraggingEnabledPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is RadSlider slider)
            {
                slider.DeferredValue = slider.Value;
                slider.DeferredSelectionStart = slider.SelectionStart;
                slider.DeferredSelectionEnd = slider.SelectionEnd;
            }
        }

        #endregion

        #region TickPlacement

        /// <summary>
        /// TickPlacementProperty property changed handler.
        /// </summary>
        /// <param name="d">RadSlider that changed its TickPlacement.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnTickPlacementPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = d as RadSlider;
            if (slider != null)
            {
                slider.ChangeVisualState();
            }
        }

        #endregion

        #region Ticks

        /// <summary>
        /// TicksProperty property changed handler.
        /// </summary>
        /// <param name="d">RadSlider that changed its Ticks.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnTicksPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = d as RadSlider;
            if (slider != null)
            {
                slider.UpdateTicks();
            }
        }

        /// <summary>
        /// TickFrequencyProperty property changed handler.
        /// </summary>
        /// <param name="d">RadSlider that changed its TickFrequency.</param>
        /// <param name="e">DependencyPropertyChangedEventArgs.</param>
        private static void OnTickFrequencyPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = d as RadSlider;
            if (slider != null)
            {
                slider.UpdateTicks();
            }
        }

        #endregion

        /// <summary>
        /// Determines if the thumbs are visible or not.
        /// </summary>
        private static void OnThumbVisivilityPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = d as RadSlider;
            if (slider != null)
            {
                slider.thumbVisibility = slider.ThumbVisibility;
            }
        }

        /// <summary>
        /// Rebuilds the ResultTicks collection from the TickFrequency or the Ticks.
        /// </summary>
        private void UpdateTicks()
        {
            var tickFrequencyNonDefaultValue = this.ReadLocalValue(TickFrequencyProperty);
            var ticksNonDefaultValue = this.ReadLocalValue(TicksProperty);

            if (tickFrequencyNonDefaultValue != DependencyProperty.UnsetValue && ticksNonDefaultValue != DependencyProperty.UnsetValue)
            {
                throw new InvalidOperationException(SR.GetString("CannotUseTicksAndTickFrequencySimultaneously"));
            }

            if (this.TickFrequency > 0)
            {
                var start = this.EnableSideTicks ? 0 : 1;
                var end = (int)Math.Ceiling((this.Maximum - this.Minimum) / this.TickFrequency);
                end = end + (this.EnableSideTicks ? 1 : -1);

                if (start <= end)
                {
                    var arr = Enumerable.Range(start, end).ToArray();
                    var resultTicks = new System.Collections.ObjectModel.ObservableCollection<double>();

                    for (int i = 0; i < arr.Length; i++)
                    {
                        var newValue = 0.0;
                        newValue = Minimum + arr[i] * TickFrequency;
                        if (newValue > Maximum)
                        {
                            newValue = Maximum;
                        }

                        resultTicks.Add(newValue);
                    }

                    this.ResultTicks = resultTicks;
                }
            }
            else if (this.Ticks != null)
            {
                this.ResultTicks = new System.Collections.ObjectModel.ObservableCollection<double>(this.Ticks);

                if (this.EnableSideTicks)
                {
                    this.ResultTicks.Insert(0, this.Minimum);
                    this.ResultTicks.Add(this.Maximum);
                }
            }
            else
            {
                this.ResultTicks = new System.Collections.ObjectModel.ObservableCollection<double>();
            }
        }
    }
}

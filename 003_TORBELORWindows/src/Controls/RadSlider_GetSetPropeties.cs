using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using TORBELOR.Windows.Controls.Slider;

namespace TORBELOR.Windows.Controls
{
    public partial class RadSlider
    {
        /// <summary>
        /// Identifies the <see cref="ResultTicks"/> dependency property.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public static readonly DependencyProperty ResultTicksProperty = DependencyProperty.Register(nameof(ResultTicks), typeof(ObservableCollection<double>), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="IncreaseHandleStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IncreaseHandleStyleProperty = DependencyProperty.Register(nameof(IncreaseHandleStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="DecreaseHandleStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DecreaseHandleStyleProperty = DependencyProperty.Register(nameof(DecreaseHandleStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="SelectionMiddleThumbStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionMiddleThumbStyleProperty = DependencyProperty.Register(nameof(SelectionMiddleThumbStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="ThumbStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ThumbStyleProperty = DependencyProperty.Register(nameof(ThumbStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="AlternateThumbStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AlternateThumbStyleProperty = DependencyProperty.Register(nameof(AlternateThumbStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="TrackStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TrackStyleProperty = DependencyProperty.Register(nameof(TrackStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="TickBarStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TickBarStyleProperty = DependencyProperty.Register(nameof(TickBarStyle), typeof(Style), typeof(RadSlider), null);

        /// <summary>
        /// Identifies the <see cref="MiddleThumbClickMode"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty MiddleThumbClickModeProperty = DependencyProperty.Register(
            nameof(MiddleThumbClickMode), 
            typeof(MiddleThumbClickMode), 
            typeof(RadSlider),
            new PropertyMetadata(MiddleThumbClickMode.None));

        /// <summary>
        /// Gets or sets a collection of thircks for the RadSlider.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ObservableCollection<double> ResultTicks
        {
            get => (ObservableCollection<double>)GetValue(ResultTicksProperty); 
            private set => SetValue(ResultTicksProperty, value);
        }

        /// <summary>
        /// Gets or sets the style of the increase RepeatButton.
        /// </summary>
        public Style IncreaseHandleStyle
        {
            get { return (Style)GetValue(IncreaseHandleStyleProperty); }
            set { SetValue(IncreaseHandleStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the decrease RepeatButton.
        /// </summary>
        public Style DecreaseHandleStyle
        {
            get { return (Style)GetValue(DecreaseHandleStyleProperty); }
            set { SetValue(DecreaseHandleStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the SelectionMiddleThumb.
        /// </summary>
        public Style SelectionMiddleThumbStyle
        {
            get { return (Style)GetValue(SelectionMiddleThumbStyleProperty); }
            set { SetValue(SelectionMiddleThumbStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the thumbs.
        /// </summary>
        public Style ThumbStyle
        {
            get { return (Style)GetValue(ThumbStyleProperty); }
            set { SetValue(ThumbStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alternate style of the thumbs.
        /// </summary>
        public Style AlternateThumbStyle
        {
            get { return (Style)GetValue(AlternateThumbStyleProperty); }
            set { SetValue(AlternateThumbStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the track.
        /// </summary>
        public Style TrackStyle
        {
            get { return (Style)GetValue(TrackStyleProperty); }
            set { SetValue(TrackStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the tick bars.
        /// </summary>
        public Style TickBarStyle
        {
            get { return (Style)GetValue(TickBarStyleProperty); }
            set { SetValue(TickBarStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the value that indicates whether the ticks should be added not only the starto and the end of the slider, but also on the both sides of it.
        /// </summary>
        public bool EnableSideTicks
        {
            get { return (bool)GetValue(EnableSideTicksProperty); }
            set { SetValue(EnableSideTicksProperty, value); }
        }

        /// <summary>
        /// Gets or sets the step action of the slider.
        /// </summary>
        public StepAction StepAction
        {
            get { return (StepAction)GetValue(StepActionProperty); }
            set { SetValue(StepActionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the thumb click repeat delay.
        /// </summary>
        public int Delay
        {
            get { return (int)GetValue(DelayProperty); }
            set { SetValue(DelayProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the handles.
        /// </summary>
        public Visibility HandlesVisibility
        {
            get { return (Visibility)GetValue(HandlesVisibilityProperty); }
            set { SetValue(HandlesVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the thumb click repeat interval .
        /// </summary>
        public int RepeatInterval
        {
            get { return (int)GetValue(RepeatIntervalProperty); }
            set { SetValue(RepeatIntervalProperty, value); }
        }


        /// <summary>
        /// Gets or sets if the direction of the slider is reversed.
        /// </summary>
        public bool IsDirectionReversed
        {
            get { return (bool)GetValue(IsDirectionReversedProperty); }
            set { SetValue(IsDirectionReversedProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the thumb position is moved on left/right slider mouse click.
        /// </summary>
        public bool IsMoveToPointEnabled
        {
            get { return (bool)GetValue(IsMoveToPointEnabledProperty); }
            set { SetValue(IsMoveToPointEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the slider will snap to ticks.
        /// </summary>
        public bool IsSnapToTickEnabled
        {
            get { return (bool)GetValue(IsSnapToTickEnabledProperty); }
            set { SetValue(IsSnapToTickEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the orientation of the slider.
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the slider can be changed with the mouse wheel.
        /// </summary>
        public bool IsMouseWheelEnabled
        {
            get { return (bool)GetValue(IsMouseWheelEnabledProperty); }
            set { SetValue(IsMouseWheelEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the step between the ticks.
        /// </summary>
        public double TickFrequency
        {
            get { return (double)GetValue(TickFrequencyProperty); }
            set { SetValue(TickFrequencyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the location where ticks can be placed on the slider.
        /// </summary>
        public TickPlacement TickPlacement
        {
            get { return (TickPlacement)GetValue(TickPlacementProperty); }
            set { SetValue(TickPlacementProperty, value); }
        }

        /// <summary>
        /// Gets or sets the ticks collection.
        /// </summary>
        public DoubleCollection Ticks
        {
            get { return (DoubleCollection)GetValue(TicksProperty); }
            set { SetValue(TicksProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick template.
        /// </summary>
        public DataTemplate TickTemplate
        {
            get { return (DataTemplate)GetValue(TickTemplateProperty); }
            set { SetValue(TickTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the tick template selector.
        /// </summary>
        public DataTemplateSelector TickTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(TickTemplateSelectorProperty); }
            set { SetValue(TickTemplateSelectorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the visibility of the thumbs.
        /// </summary>
        public Visibility ThumbVisibility
        {
            get { return (Visibility)GetValue(ThumbVisibilityProperty); }
            set { SetValue(ThumbVisibilityProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the slider value is set when the DragCompleted happens.
        /// </summary>
        public bool IsDeferredDraggingEnabled
        {
            get { return (bool)GetValue(IsDeferredDraggingEnabledProperty); }
            set { SetValue(IsDeferredDraggingEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the moddle thumb click logic in case of left-right clicks.
        /// </summary>
        public MiddleThumbClickMode MiddleThumbClickMode
        {
            get { return (MiddleThumbClickMode)GetValue(MiddleThumbClickModeProperty); }
            set { SetValue(MiddleThumbClickModeProperty, value); }
        }
    }
}

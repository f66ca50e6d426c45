using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a control that allows users to select a value or range of values by sliding a thumb horizontally or vertically along a track.
    /// Additional content can be placed in the background.
    /// </summary>
    [ContentProperty("BackgroundContent")]
    [Themable]
    public class RadRangeControl : RadSlider, IThemable
    {
        private bool shouldUpdateSelectionEnd;
        private ContentPresenter horizontalContentPresenter;

        /// <summary>
        /// Gets or sets the BackgroundContent property. This dependency property 
        /// indicates content that should be placed in the background layer of the RadRangeControl.
        /// </summary>
        public static readonly DependencyProperty BackgroundContentProperty =
            DependencyProperty.Register("BackgroundContent", typeof(object), typeof(RadRangeControl), new PropertyMetadata(null, OnBackgroundContentChanged));

        /// <summary>
        /// Gets or sets the SelectionLength property. This dependency property 
        /// indicates The length of the selection.
        /// </summary>
        public static readonly DependencyProperty SelectionLengthProperty =
            DependencyProperty.Register("SelectionLength", typeof(double), typeof(RadRangeControl), new FrameworkPropertyMetadata(0.0, OnSelectionLengthChanged));

        /// <summary>
        /// Initializes the <see cref="RadRangeControl"/> type.
        /// </summary>
        static RadRangeControl()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(RadRangeControl), new FrameworkPropertyMetadata(typeof(RadRangeControl)));
        }

        /// <summary>
        /// Initializes a new instance of the RadRangeControl class.
        /// </summary>
        public RadRangeControl()
            : base()
        {
            this.IsSelectionRangeEnabled = true;
            this.shouldUpdateSelectionEnd = true;
        }

        /// <summary>
        /// Gets or sets the BackgroundContent property. This dependency property 
        /// indicates content that should be placed in the background layer of the RadRangeControl.
        /// </summary>
        public object BackgroundContent
        {
            get { return this.GetValue(BackgroundContentProperty); }
            set { this.SetValue(BackgroundContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the SelectionLenght property. This dependency property 
        /// indicates The length of the selection.
        /// </summary>
        public double SelectionLength
        {
            get { return (double)this.GetValue(SelectionLengthProperty); }
            set { this.SetValue(SelectionLengthProperty, value); }
        }

        /// <summary>
        /// Resets the theme on the control. Useful when having the ThemableModel attached.
        /// </summary>
        public void ResetTheme()
        {
            this.SetDefaultStyleKey();
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) 
        /// call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.horizontalContentPresenter = this.GetTemplateChild("HorizontalContentPresenter") as ContentPresenter;

            if (this.horizontalContentPresenter != null)
            {
                this.horizontalContentPresenter.Content = this.BackgroundContent;
            }
        }

        /// <summary>
        /// Called when the Orientation property is changed.
        /// </summary>
        protected override void OnOrientationChanged()
        {
            base.OnOrientationChanged();

            // Required in order not to get a null reference exceptions when the OrientationProperty is changed in Xaml.
            if (this.horizontalContentPresenter == null)
            {
                return;
            }

            if (this.Orientation == Orientation.Horizontal)
            {
                this.horizontalContentPresenter.Content = this.BackgroundContent;
            }
            else
            {
                this.horizontalContentPresenter.ClearValue(ContentPresenter.ContentProperty);
            }
        }

        /// <summary>
        /// Called when the SelectionStart or SelectionEnd properties are changed.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            base.OnSelectionChanged();

            this.shouldUpdateSelectionEnd = false;
            this.SelectionLength = this.SelectionRange;
            this.shouldUpdateSelectionEnd = true;
        }

        /// <summary>
        /// Raises the Initialized event and applies the default style key.
        /// </summary>
        /// <param name="e"> Event arguments of the event being raised.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.SetDefaultStyleKey();
        }

        private static void OnBackgroundContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRangeControl rangeControl = d as RadRangeControl;

            if (rangeControl != null && rangeControl.horizontalContentPresenter != null && rangeControl.Orientation == Orientation.Horizontal)
            {
                rangeControl.horizontalContentPresenter.Content = e.NewValue;
            }
        }

        private static void OnSelectionLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RadRangeControl rangeControl = d as RadRangeControl;

            if (rangeControl == null)
            {
                return;
            }

            if (rangeControl.shouldUpdateSelectionEnd)
            {
                rangeControl.SelectionEnd = rangeControl.SelectionStart + rangeControl.SelectionLength;
            }
        }

        private void SetDefaultStyleKey()
        {
            StyleManager.SetDefaultStyleKey(this, typeof(RadRangeControl));
        }
    }
}

namespace TORBELOR.Windows.Controls.Carousel
{
    using System.Windows;

    /// <summary>
    /// Contains the settings for creating the reflections
    /// </summary>
    public class ReflectionSettings : DependencyObject
    {
        /// <summary>
        /// Holds the registration for the <see cref="Visibility"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register(
           "Visibility",
           typeof(Visibility),
           typeof(ReflectionSettings),
           new UIPropertyMetadata(Visibility.Hidden));

        /// <summary>
        /// Holds the registration for the <see cref="Opacity"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OpacityProperty = DependencyProperty.Register(
           "Opacity",
           typeof(double),
           typeof(ReflectionSettings),
           new FrameworkPropertyMetadata(0.4, PropretyChanged, PropretyChanging));

        /// <summary>
        /// Holds the registration for the <see cref="OffsetX"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OffsetXProperty = DependencyProperty.Register(
           "OffsetX",
           typeof(double),
           typeof(ReflectionSettings),
           new UIPropertyMetadata(0.0));

        /// <summary>
        /// Holds the registration for the <see cref="OffsetY"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty OffsetYProperty = DependencyProperty.Register(
           "OffsetY",
           typeof(double),
           typeof(ReflectionSettings),
           new UIPropertyMetadata(10.0));

        /// <summary>
        /// Holds the registration for the <see cref="HiddenPercentage"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HiddenPercentageProperty = DependencyProperty.Register(
           "HiddenPercentage",
           typeof(double),
           typeof(ReflectionSettings),
           new FrameworkPropertyMetadata(0.5, PropretyChanged, PropretyChanging));

        /// <summary>
        /// Holds the registration for the <see cref="Angle"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
           "Angle",
           typeof(double),
           typeof(ReflectionSettings),
           new UIPropertyMetadata(0.0));

        /// <summary>
        /// Holds the registration for the <see cref="HeightOffset"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HeightOffsetProperty = DependencyProperty.Register(
           "HeightOffset",
           typeof(double),
           typeof(ReflectionSettings),
           new UIPropertyMetadata(0.0));

        /// <summary>
        /// Holds the registration for the <see cref="WidthOffset"/> DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty WidthOffsetProperty = DependencyProperty.Register(
           "WidthOffset",
           typeof(double),
           typeof(ReflectionSettings),
           new UIPropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the visibility of the reflections.
        /// </summary>
        /// <value>The visibility of the reflections.</value>
        public Visibility Visibility
        {
            get
            {
                return (Visibility)this.GetValue(VisibilityProperty);
            }

            set
            {
                this.SetValue(VisibilityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
        public double Opacity
        {
            get
            {
                return (double)this.GetValue(OpacityProperty);
            }

            set
            {
                this.SetValue(OpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the OffsetY.
        /// </summary>
        /// <value>The OffsetY.</value>
        public double OffsetY
        {
            get
            {
                return (double)this.GetValue(OffsetYProperty);
            }

            set
            {
                this.SetValue(OffsetYProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the OffsetX.
        /// </summary>
        /// <value>The OffsetX.</value>
        public double OffsetX
        {
            get
            {
                return (double)this.GetValue(OffsetXProperty);
            }

            set
            {
                this.SetValue(OffsetXProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the hidden percentage.
        /// </summary>
        /// <value>The hidden percentage.</value>
        public double HiddenPercentage
        {
            get
            {
                return (double)this.GetValue(HiddenPercentageProperty);
            }

            set
            {
                this.SetValue(HiddenPercentageProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the Angle.
        /// </summary>
        /// <value>The Angle.</value>
        public double Angle
        {
            get
            {
                return (double)this.GetValue(AngleProperty);
            }

            set
            {
                this.SetValue(AngleProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the HeightOffset.
        /// </summary>
        /// <value>The HeightOffset.</value>
        public double HeightOffset
        {
            get
            {
                return (double)this.GetValue(HeightOffsetProperty);
            }

            set
            {
                this.SetValue(HeightOffsetProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the WidthOffset.
        /// </summary>
        /// <value>The WidthOffset.</value>
        public double WidthOffset
        {
            get
            {
                return (double)this.GetValue(WidthOffsetProperty);
            }

            set
            {
                this.SetValue(WidthOffsetProperty, value);
            }
        }

        /// <summary>
        /// Propreties the changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void PropretyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Propreties the changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="value">The value.</param>
        /// <returns>The corrected value</returns>
        private static object PropretyChanging(DependencyObject sender, object value)
        {
            double newValue = (double)value;
            if (newValue < 0.0)
            {
                return 0.0;
            }

            if (newValue > 1.0)
            {
                return 1.0;
            }

            return newValue;
        }
    }
}

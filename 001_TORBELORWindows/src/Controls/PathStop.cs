using System.Windows;
using TORBELOR.Windows.Controls.Carousel;


namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a PathStop that is hosted by the PathStops control.
    /// </summary>
    public class PathStop : ControlPoint
    {
        /// <summary>
        /// Identifies the Value dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(PathStop), new UIPropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the Value associated with this item. It affects the number of items 
        /// from Carousel which are shown or generated.
        /// </summary>
        public double Value
        {
            get
            {
                return (double)GetValue(ValueProperty);
            }
            set
            {
                SetValue(ValueProperty, value);
            }
        }

        /// <summary>
        /// Initializes a new instance of PathStop class.
        /// </summary>
        public PathStop()
        {
        }

        /// <summary>
        /// Initializes a new instance of PathStop classs.
        /// </summary>
        /// <param name="pathFraction">The percentage of how far the PathStop is positioned from the beginning 
        /// of a given path.</param>
        /// <param name="value">Value that corresponds to the number of item to be generated.</param>
        public PathStop(double pathFraction, double value)
            : base(pathFraction)
        {
            this.Value = value;
        }

        /// <summary>
        /// Create a new instance of the PathStop class.
        /// </summary>
        /// <returns>The new instance.</returns>
        protected override System.Windows.Freezable CreateInstanceCore()
        {
            return new PathStop();
        }
    }
}

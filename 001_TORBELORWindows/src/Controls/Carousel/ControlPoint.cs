using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Represents a registered point on the path.
    /// </summary>
    public class ControlPoint : Animatable
    {
        public static readonly DependencyProperty PathFractionProperty =
            DependencyProperty.Register(
                "PathFraction",
                typeof(double),
                typeof(ControlPoint),
                new FrameworkPropertyMetadata(0d, null, CoercePathFractionProperty));

        /// <summary>
        /// Represents the pathfraction dependency property
        /// </summary>
        public double PathFraction
        {
            get
            {
                return (double)this.GetValue(PathFractionProperty);
            }
            set
            {
                this.SetValue(PathFractionProperty, value);
            }
        }

        /// <summary>
        /// Creates an instance of the ControlPoint type.
        /// </summary>
        public ControlPoint()
            : base()
        {
        }

        /// <summary>
        /// Creates an instance of the ControlPoint with specified pathfraction.
        /// </summary>
        /// <param name="pathFraction">Specified pathfraction</param>
        public ControlPoint(double pathFraction)
        {
            this.PathFraction = pathFraction;
        }

        /// <summary>
        /// Creates a new ControlPoint instance.
        /// </summary>
        /// <returns>Instance of type ControlPoint.</returns>
        protected override Freezable CreateInstanceCore()
        {
            return new ControlPoint();
        }

        /// <summary>
        /// Represents the code that validates the PathFractionProperty.
        /// </summary>
        /// <param name="sender">DependencyObject that is calling the method.</param>
        /// <param name="value">Proposed value for the PathFractionProperty.</param>
        /// <returns>The value of the PathFractionProperty</returns>
        private static object CoercePathFractionProperty(DependencyObject sender, object value)
        {
            double pathFraction = (double)value;

            if (pathFraction <= 0)
            {
                return 0d;
            }

            if (pathFraction > 1)
            {
                return 1d;
            }

            return pathFraction;
        }
    }
}

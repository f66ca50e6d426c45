using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TORBELOR.Windows.Shapes
{
    /// <summary>
    /// This class provides a shape that represents an arc.
    /// </summary>
    public sealed class Arc 
        : Shape
    {
        #region ArcGeometry Methods

        private bool isGeometryDirty;
        private Geometry definingGeometry;

        /// <summary>
        /// Identifies the Diameter dependency property.
        /// </summary>
        public static readonly DependencyProperty DiameterProperty
             = DependencyProperty.Register(
                "Diameter",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    100.0,
                    OnGeometryDataChanged));
        /// <summary>
        /// Gets or sets the arc diameter.
        /// </summary>
        /// <value>Arc diameter represented as a floating-point, 
        /// double precision number. Defaults to 100.</value>
        public double Diameter
        {
            get { return (double)this.GetValue(DiameterProperty); }
            set { this.SetValue(DiameterProperty, value); }
        }

        /// <summary>
        /// Identifies the StartAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty StartAngleProperty
            = DependencyProperty.Register(
                "StartAngle",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    10.0,
                    OnGeometryDataChanged));

        /// <summary>
        /// Gets or sets the starting angle of the arc, in degrees.
        /// </summary>
        /// <value>The starting angle, in degrees, of the arc. 
        /// Zero is in the direction of the (radially) rightmost point.
        /// Defaults to 10.</value>
        public double StartAngle
        {
            get { return (double)this.GetValue(StartAngleProperty); }
            set { this.SetValue(StartAngleProperty, value); }
        }

        /// <summary>
        /// Identifies the EndAngle dependency property.
        /// </summary>
        public static readonly DependencyProperty EndAngleProperty
            = DependencyProperty.Register(
                "EndAngle",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    350.0,
                    OnGeometryDataChanged));

        /// <summary>
        /// Gets or sets the ending angle of the arc, in degrees.
        /// </summary>
        /// <value>The ending angle, in degrees, of the arc. 
        /// Zero is in the direction of the (radially) rightmost point.
        /// Defaults to 350.</value>
        public double EndAngle
        {
            get { return (double)this.GetValue(EndAngleProperty); }
            set { this.SetValue(EndAngleProperty, value); }
        }

        /// <summary>
        /// Identifies the ArcThickness dependency property.
        /// </summary>
        public static readonly DependencyProperty ArcThicknessProperty
                     = DependencyProperty.Register(
                "ArcThickness",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    10.0,
                    OnGeometryDataChanged));

        /// <summary>
        /// Gets or sets the thickness of the arc ring.
        /// </summary>
        /// <value>The width of the arc mark thickness in virtual units.
        /// Note that the thickness is measured as the distance from inner circle to the outer circle.
        /// Defaults to 10.</value>
        public double ArcThickness
        {
            get { return (double)this.GetValue(ArcThicknessProperty); }
            set { this.SetValue(ArcThicknessProperty, value); }
        }

        /// <summary>
        /// Identifies the MaximumProgress dependency property.
        /// </summary>
        public static readonly DependencyProperty MaximumProgressProperty
            = DependencyProperty.Register(
                "MaximumProgress",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    1.0,
                    OnGeometryDataChanged));

        /// <summary>
        /// Identifies the MinimumProgress dependency property.
        /// </summary>
        public static readonly DependencyProperty MinimumProgressProperty
            = DependencyProperty.Register(
                "MinimumProgress",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    0.0,
                    OnGeometryDataChanged));

        /// <summary>
        /// Identifies the Progress dependency property.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty
            = DependencyProperty.Register(
                "Progress",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    1.0,
                    OnGeometryDataChanged));

        /// <summary>
        /// Identifies the CapRadius dependency property.
        /// </summary>
        public static readonly DependencyProperty CapRadiusProperty
            = DependencyProperty.Register(
                "CapRadius",
                typeof(double),
                typeof(Arc),
                new PropertyMetadata(
                    0.0,
                    OnGeometryDataChanged));

        private static void OnGeometryDataChanged(
            object sender,
            DependencyPropertyChangedEventArgs args)
        {
            (sender as Arc).InvalidateGeometry();
        }

        /// <summary>
        /// Gets or sets the progress value at which the arc is fully drawn.
        /// </summary>
        /// <value>The double-precision floating-point number that represents the maximum progress.
        /// Defaults to 1.0.</value>
        public double MaximumProgress
        {
            get { return (double)this.GetValue(MaximumProgressProperty); }
            set { this.SetValue(MaximumProgressProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress value at which the arc is empty.
        /// </summary>
        /// <value>The minimum progress. Defaults to 0.</value>
        public double MinimumProgress
        {
            get { return (double)this.GetValue(MinimumProgressProperty); }
            set { this.SetValue(MinimumProgressProperty, value); }
        }

        /// <summary>
        /// Gets or sets the progress value that the arc represents.
        /// </summary>
        /// <value>The current progress. Defaults to 1.0.</value>
        public double Progress
        {
            get { return (double)this.GetValue(ProgressProperty); }
            set { this.SetValue(ProgressProperty, value); }
        }

        /// <summary>
        /// Gets or sets the radius for arc to make its ends rounded.
        /// Specifies the radius for the rounded ends.
        /// </summary>
        /// <value>The radius. Defaults to 0.</value>
        public double CapRadius
        {
            get { return (double)this.GetValue(CapRadiusProperty); }
            set { this.SetValue(CapRadiusProperty, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Arc" /> 
        /// class.
        /// </summary>
        public Arc()
            : base()
        {
            this.isGeometryDirty = false;
            this.InvalidateGeometry();
        }

        private void InvalidateGeometry()
        {
            if (this.isGeometryDirty)
            {
                return;
            }

            this.isGeometryDirty = true;
            this.Dispatcher.BeginInvoke(new Action(this.UpdateGeometry));
        }

        private void UpdateGeometry()
        {
            double diameter = this.Diameter;
            double startAngleDegrees = this.StartAngle;
            double startAngleRadians
                = startAngleDegrees
                / 180.0 * Math.PI;
            double endAngleRadians
                = this.EndAngle
                / 180.0 * Math.PI;
            double rotationAngleRadians = endAngleRadians - startAngleRadians;

            
            rotationAngleRadians %= 2 * Math.PI;
            rotationAngleRadians
                += (rotationAngleRadians < 0 ? 2 * Math.PI : 0);
            rotationAngleRadians
                *= Math.Max(
                    0,
                    Math.Min(
                        1,  
                        (this.Progress - this.MinimumProgress)
                            / (this.MaximumProgress - this.MinimumProgress)));

            endAngleRadians
                = startAngleRadians
                + rotationAngleRadians;

            double thickness = this.ArcThickness;
            double capRadius = Math.Max(0, this.CapRadius);

            bool isLargeArcAngle = rotationAngleRadians > Math.PI;

            double outerRadius = Math.Max(0, diameter * 0.5);
            Size outerRadiusSize = new Size(
                outerRadius,
                outerRadius);
            double innerRadius = Math.Max(0, outerRadius - thickness);
            Size innerRadiusSize = new Size(
                innerRadius,
                innerRadius);

            Point center = new Point(
                diameter * 0.5,
                diameter * 0.5);
            Point outerArcStartPoint
                = RadialToLinearPoint(
                    center,
                    startAngleRadians,
                    outerRadius);
            Point outerArcEndPoint
                = RadialToLinearPoint(
                    center,
                    endAngleRadians,
                    outerRadius);

            Point innerArcEndPoint
                = RadialToLinearPoint(
                    center,
                    endAngleRadians,
                    innerRadius);
            Point innerArcStartPoint
                = RadialToLinearPoint(
                    center,
                    startAngleRadians,
                    innerRadius);

            Size capSize = new Size(
                thickness * 0.5,
                capRadius);

            double capRotation
                = startAngleDegrees
                + (rotationAngleRadians / Math.PI)
                * 180;

            
            PathGeometry arcGeometry
                = new System.Windows.Media.PathGeometry();

            arcGeometry.FillRule = FillRule.Nonzero;

            PathFigure arcPathFigure
                = new PathFigure();
            arcPathFigure.StartPoint
                = outerArcStartPoint;
            arcPathFigure.Segments.Add(
                new ArcSegment()
                {
                    Size = outerRadiusSize,
                    SweepDirection = SweepDirection.Clockwise,
                    IsLargeArc = isLargeArcAngle,
                    Point = outerArcEndPoint
                });
            arcPathFigure.Segments.Add(
                new ArcSegment()
                {
                    Size = capSize,
                    SweepDirection = SweepDirection.Clockwise,
                    Point = innerArcEndPoint,
                    RotationAngle = capRotation
                });
            arcPathFigure.Segments.Add(
                new ArcSegment()
                {
                    Size = innerRadiusSize,
                    SweepDirection = SweepDirection.Counterclockwise,
                    IsLargeArc = isLargeArcAngle,
                    Point = innerArcStartPoint
                });
            arcPathFigure.Segments.Add(
                new ArcSegment()
                {
                    Size = capSize,
                    SweepDirection = SweepDirection.Clockwise,
                    Point = outerArcStartPoint,
                    RotationAngle = startAngleDegrees
                });
            arcGeometry.Figures.Add(arcPathFigure);

            this.definingGeometry = arcGeometry;
            this.InvalidateVisual();
            this.isGeometryDirty = false;
        }

        private static Point RadialToLinearPoint(
            Point center,
            double angle,
            double radius)
        {
            return new Point(
                center.X + (Math.Cos(angle) * radius),
                center.Y + (Math.Sin(angle) * radius));
        }

    #endregion

    #region Shape Members

        /// <summary>
        /// When implemented in a derived class, returns a Geometry that defines the shape.
        /// </summary>
        /// <returns>
        /// The geometry of the path.
        /// </returns>
        protected override Geometry DefiningGeometry
        {
            get
            {
                if (this.definingGeometry == null)
                {
                    this.UpdateGeometry();
                }

                return this.definingGeometry;
            }
        }

    #endregion
    }
}

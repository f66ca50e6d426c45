using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TORBELOR.Windows.Shapes
{
    /// <summary>
    /// Draws a rhombus (diamond) shape in the available client area. The diagonals of the rhombus are along the 
    /// borders of the client area.
    /// </summary>
    public sealed class Diamond : Shape
    {
        /// <summary>
        /// An object which defines the area of the <see cref="Diamond"/> control.
        /// </summary>
        private PathGeometry definingGeometry;

        /// <summary>
        /// Defines the <see cref="Diamond"/> using the <see cref="PathGeometry"/>.
        /// </summary>
        protected override Geometry DefiningGeometry
        {
            get { return this.definingGeometry; }
        }

        /// <summary>
        /// Computes the <see cref="Diamond"/> size.
        /// </summary>
        /// <param name="finalSize">The size as available in the parent client area.</param>
        /// <returns>The computed size.</returns>
        protected override Size ArrangeOverride(Size finalSize)
        {
            Size returnValue = base.ArrangeOverride(finalSize);
            this.UpdateGeometry(returnValue);

            return returnValue;
        }

        /// <summary>
        /// Provides the behavior for the Measure pass of layout.
        /// </summary>
        /// <param name="constraint">The available size that was given by the layout system.
        /// This is often (but is not always) the size of the control's parent.</param>
        /// <returns>The measure size.</returns>
        protected override Size MeasureOverride(Size constraint)
        {
            constraint.Height = double.IsInfinity(constraint.Height) ? 0 : constraint.Height;
            constraint.Width = double.IsInfinity(constraint.Width) ? 0 : constraint.Width;
            return constraint;
        }

        /// <summary>
        /// Updates the <see cref="DefiningGeometry"/>.
        /// </summary>
        /// <param name="currentSize">The newly computed size.</param>
        private void UpdateGeometry(Size currentSize)
        {
            this.definingGeometry = new PathGeometry();
            double halfWidth = currentSize.Width / 2;
            double halfHeight = currentSize.Height / 2;
            var startPoint = new Point(halfWidth, 0);
            var figure = new PathFigure { StartPoint = startPoint };

            figure.Segments.Add(new LineSegment { Point = new Point(currentSize.Width, halfHeight) });
            figure.Segments.Add(new LineSegment { Point = new Point(halfWidth, currentSize.Height) });
            figure.Segments.Add(new LineSegment { Point = new Point(0, halfHeight) });
            figure.Segments.Add(new LineSegment { Point = startPoint });

            this.definingGeometry.Figures.Add(figure);
        }
    }
}

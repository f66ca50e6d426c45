/*
 * Turns a WPF Path into a PathGeometry plus an ascending array of control points: evenly spaced
 * fractions from 0 to 1, where the first and last are virtual end points not counted as visible.
 * UpdatePathTransform fits the geometry into the available size minus padding, using the path's
 * Stretch, any explicit Width/Height, and its alignment. Every lookup binary-searches the control
 * points with ControlPointComparer, so the array must stay sorted by fraction.
 * SetTopElementControlPoint picks where the top element rests; if the requested fraction is an end
 * point or falls between points, it moves to a neighbouring point, preferring one that is not an
 * end point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace TORBELOR.Windows.Controls.Carousel
{
    internal class CarouselPath
    {
        /// <summary>
        /// Fractions of the two virtual end points; IsVisible and SetTopElementControlPoint test
        /// against them with exact equality.
        /// </summary>
        public const double FirstPathFraction = 0d;

        public const double LastPathFraction = 1d;

        private const double DefaultTopElementPathFraction = 0.5d;

        /// <summary>
        /// Counts only visible points; the control point array is always two entries longer when
        /// built from a Path.
        /// </summary>
        private readonly int itemsOnPath;

        private readonly ControlPoint[] controlPoints;

        /// <summary>
        /// Starts null and is set only by SetTopElementControlPoint, so the two Top* properties
        /// need that call first.
        /// </summary>
        private ControlPoint topElementControlPoint;

        public CarouselPath(Path path, int itemsOnPath)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            // Zero is accepted and gives just the two virtual points, at 0 and 1.
            if (itemsOnPath < 0)
            {
                throw new ArgumentException("Number must be positive", "itemsOnPath");
            }

            this.Geometry = GetGeometryFromPath(path);
            this.OriginalPath = path;
            this.itemsOnPath = itemsOnPath;

            // With 3 items on the path, this makes 5 points: 0, 0.25, 0.5, 0.75 and 1.
            this.controlPoints = CreateControlPoints(itemsOnPath + 2); //+2 is for the virtual first and last point
        }

        /// <summary>
        /// Builds the points straight from the given fractions, which should be ascending for the
        /// binary searches to work; each value is coerced into 0..1 by ControlPoint. No Geometry or
        /// OriginalPath is set, so UpdatePathTransform returns at once for such an instance.
        /// </summary>
        internal CarouselPath(params double[] pathFractions)
        {
            this.controlPoints = new ControlPoint[pathFractions.Length];
            this.itemsOnPath = pathFractions.Length - 2;
            for (var i = 0; i < pathFractions.Length; i++)
            {
                this.controlPoints.SetValue(new ControlPoint(pathFractions[i]), i);
            }
        }

        public int ItemsOnPath
        {
            get
            {
                return this.itemsOnPath;
            }
        }

        public PathGeometry Geometry { get; private set; }

        public double TopElementControlPointPathFraction
        {
            get
            {
                return this.topElementControlPoint.PathFraction;
            }
        }

        public int TopElementControlPointIndex
        {
            get
            {
                // The index includes the virtual first point, and is -1 when the stored top
                // fraction is not exactly a control point.
                return this.GetControlPointIndex(this.topElementControlPoint.PathFraction);
            }
        }

        internal ControlPoint[] ControlPoints
        {
            get
            {
                return this.controlPoints;
            }
        }

        private Path OriginalPath { get; set; }

        /// <summary>
        /// Returns the index of the closest point strictly left of pathFraction, or -1 if there is
        /// none. For points [0, 0.5, 1] and 0.7, the search misses with insertion index 2, so the
        /// result is 1; for 0.5 it hits index 1, so the result is 0.
        /// </summary>
        public static int FindLeftNearestControlPoint(ControlPoint[] controlPoints, double pathFraction)
        {
            int resultIndex = -1;
            int nearestControlPointIndex = FindNearestControlPointIndex(pathFraction, controlPoints);

            if (nearestControlPointIndex < 0)
            {
                // For a miss, BinarySearch returns the complement of the insertion index, and
                // Math.Abs(n) - 1 equals that complement (-3 becomes 2), which is the index of the
                // first larger point.
                var absIndex = Math.Abs(nearestControlPointIndex) - 1;
                if (absIndex - 1 >= 0)
                {
                    resultIndex = absIndex - 1;
                }
            }
            else if (nearestControlPointIndex - 1 >= 0)
            {
                resultIndex = nearestControlPointIndex - 1;
            }

            return resultIndex;
        }

        /// <summary>
        /// Mirror of the left search. On an exact hit it returns the next index; on a miss it
        /// returns the insertion index itself, since that point already lies to the right; -1 past
        /// the end.
        /// </summary>
        public static int FindRightNearestControlPoint(ControlPoint[] controlPoints, double pathFraction)
        {
            int resultIndex = -1;
            int nearestControlPointIndex = FindNearestControlPointIndex(pathFraction, controlPoints);

            if (nearestControlPointIndex < 0)
            {
                var absIndex = Math.Abs(nearestControlPointIndex) - 1;
                if (absIndex < controlPoints.Length)
                {
                    resultIndex = absIndex;
                }
            }
            else if (nearestControlPointIndex + 1 < controlPoints.Length)
            {
                resultIndex = nearestControlPointIndex + 1;
            }

            return resultIndex;
        }

        public static bool IsVisible(double pathFraction)
        {
            // Exact comparisons, so a fraction only near 0 or 1 still counts as visible; -1 is
            // also treated as not on the path.
            return pathFraction != -1 &&
                   pathFraction != CarouselPath.FirstPathFraction &&
                   pathFraction != CarouselPath.LastPathFraction;
        }

        /// <summary>
        /// Resets the geometry transform and sets the geometry bounds to the available size
        /// </summary>
        /// <param name="availableSize">The available size supplied by the upper layout logic.</param>
        public void UpdatePathTransform(Size availableSize, Thickness padding)
        {
            if (this.Geometry == null)
            {
                return;
            }

            // Geometry.Bounds include the current Transform; clearing it first makes the scale
            // come from the raw geometry, so repeated layout passes do not compound scaling.
            this.Geometry.Transform = null;

            var viewport = CalculateEffectivePathBounds(availableSize, padding);

            var scale = GetPathScaling(viewport, this.Geometry.Bounds, this.OriginalPath.Stretch);

            // The translation is worked out from the scaled bounds, because the scale is applied
            // before the translate.
            var bounds = AdjustPathBounds(this.Geometry.Bounds, scale.Value);

            var offset = GetPathTranslate(viewport, bounds);

            this.Geometry.Transform = CombineTransforms(scale, offset);
        }

        public ControlPoint FindLeftNearestControlPoint(double pathFraction)
        {
            var result = FindLeftNearestControlPoint(this.controlPoints, pathFraction);

            if (result != -1)
            {
                return this.controlPoints[result];
            }

            return null;
        }

        public ControlPoint FindRightNearestControlPoint(double pathFraction)
        {
            var result = FindRightNearestControlPoint(this.controlPoints, pathFraction);

            if (result != -1)
            {
                return this.controlPoints[result];
            }

            return null;
        }

        public int GetControlPointIndex(double pathFraction)
        {
            // Exact fraction match only; every miss becomes -1 instead of BinarySearch's
            // complement.
            int index = Array.BinarySearch(this.controlPoints, new ControlPoint(pathFraction), new ControlPointComparer());

            if (index < 0)
            {
                return -1;
            }

            return index;
        }

        public ControlPoint GetControlPoint(double pathFraction)
        {
            ControlPoint result = null;
            var index = this.GetControlPointIndex(pathFraction);

            if (index != -1)
            {
                result = this.controlPoints[index];
            }

            return result;
        }

        public ControlPoint GetVisibleControlPoint(int index)
        {
            // Visible index i maps to array index i + 1, skipping the virtual first point;
            // negative indexes and an index equal to the visible count give null.
            if (index < 0 || index == this.GetVisibleControlPointCount())
            {
                return null;
            }

            //Visible can be understood all control points except the first and the last
            return this.controlPoints[index + 1];
        }

        public bool IsControlPoint(double pathFraction)
        {
            return this.GetControlPointIndex(pathFraction) >= 0;
        }

        public int GetVisibleControlPointCount()
        {
            //We never return the first element or the last
            return this.controlPoints.Length - 2;
        }

        public void SetTopElementControlPoint(ControlPoint desiredControlPoint)
        {
            // Stores a copy, so the chosen point is never the caller's instance; later branches
            // may replace it with an array element.
            this.topElementControlPoint = new ControlPoint(desiredControlPoint.PathFraction);
            // A real inner control point is kept as requested; only end points and in-between
            // fractions are redirected below.
            if (this.IsPathFractionAControlPointDifferentFromStartAndEndPoints(desiredControlPoint))
            {
                return;
            }

            //If the desired pathfraction is the first or the last control point we need to find its nearest next control point            
            var controlPointOnTheLeft = this.FindLeftNearestControlPoint(desiredControlPoint.PathFraction);
            var controlPointOnTheRight = this.FindRightNearestControlPoint(desiredControlPoint.PathFraction);

            // With points [0, 0.5, 1] and desired 0, there is no left neighbour, so the top
            // becomes 0.5; with only [0, 1], the same path yields the last point.
            if (controlPointOnTheLeft == null ||
                controlPointOnTheLeft.PathFraction == CarouselPath.FirstPathFraction)
            {
                this.topElementControlPoint = controlPointOnTheRight;
                return;
            }

            // A desired fraction of 1 on [0, 0.5, 1] has no right neighbour and lands on 0.5.
            if (controlPointOnTheRight == null ||
                controlPointOnTheRight.PathFraction == CarouselPath.LastPathFraction)
            {
                this.topElementControlPoint = controlPointOnTheLeft;
                return;
            }

            // Picks the closer neighbour, with ties going left: on [0, 0.25, 0.5, 0.75, 1], 0.6 is
            // 0.1 from 0.5 and 0.15 from 0.75, so 0.5 wins.
            if (Math.Abs(controlPointOnTheLeft.PathFraction - desiredControlPoint.PathFraction) <=
                Math.Abs(controlPointOnTheRight.PathFraction - desiredControlPoint.PathFraction))
            {
                this.topElementControlPoint = controlPointOnTheLeft;
            }
            else
            {
                this.topElementControlPoint = controlPointOnTheRight;
            }
        }

        private static PathGeometry GetGeometryFromPath(Path path)
        {
            if (path.Data != null)
            {
                return PathGeometry.CreateFromGeometry(path.Data);
            }

            // A path without Data still yields a usable, empty geometry, so Geometry is never null
            // for Path-built instances.
            return PathGeometry.CreateFromGeometry(System.Windows.Media.Geometry.Empty);
        }

        private static Rect CalculateEffectivePathBounds(Size availableSize, Thickness padding)
        {
            // Available 400x300 with padding 10 on every side gives Rect(10, 10, 380, 280); sizes
            // smaller than the padding clamp to zero.
            return new Rect(
                padding.Left,
                padding.Top,
                Math.Max(0, availableSize.Width - (padding.Left + padding.Right)),
                Math.Max(0, availableSize.Height - (padding.Top + padding.Bottom)));
        }

        private static double GetScalingFactor(double currentSize, double of)
        {
            // A zero-size dimension, such as the height of a straight horizontal line, is divided
            // by 1 instead of 0, so the factor equals the target size.
            if (of == 0)
            {
                return currentSize / 1;
            }

            return currentSize / of;
        }

        private static void AdjustPathScaling(ScaleTransform scale, Stretch pathStreathing)
        {
            // Fill and any other value keep the separate X and Y factors; for ScaleX 2 and ScaleY
            // 0.5, Uniform gives 0.5 both ways and UniformToFill gives 2.
            switch (pathStreathing)
            {
                case Stretch.None:
                    scale.ScaleX = scale.ScaleY = 1;
                    break;
                case Stretch.Uniform:
                    scale.ScaleX = scale.ScaleY = Math.Min(scale.ScaleX, scale.ScaleY);
                    break;
                case Stretch.UniformToFill:
                    scale.ScaleX = scale.ScaleY = Math.Max(scale.ScaleX, scale.ScaleY);
                    break;
            }
        }

        private static double AdjustHorizontalOffset(HorizontalAlignment alignment, double remainingWidth)
        {
            double horizontalOffset = 0;
            // Left, and any unlisted value, keep offset 0; Stretch is centred like Center;
            // negative remaining space clamps to 0.
            switch (alignment)
            {
                case HorizontalAlignment.Center:
                case HorizontalAlignment.Stretch:
                    horizontalOffset = Math.Max(0, remainingWidth / 2);
                    break;
                case HorizontalAlignment.Right:
                    horizontalOffset = Math.Max(0, remainingWidth);
                    break;
            }

            return horizontalOffset;
        }

        private static double AdjustVerticalOffset(VerticalAlignment alignment, double remainingHeight)
        {
            double verticalOffset = 0;
            // Same rules as the horizontal case: Top gets 0, Center and Stretch get half, Bottom
            // gets all of the remaining height.
            switch (alignment)
            {
                case VerticalAlignment.Center:
                case VerticalAlignment.Stretch:
                    verticalOffset = Math.Max(0, remainingHeight / 2);
                    break;
                case VerticalAlignment.Bottom:
                    verticalOffset = Math.Max(0, remainingHeight);
                    break;
            }

            return verticalOffset;
        }

        private static Rect AdjustPathBounds(Rect originalBounds, Matrix transform)
        {
            var result = Rect.Transform(originalBounds, transform);

            // A flat scaled path gets a nominal 0.5 extent, so the layout math works with a
            // nonzero size.
            if (result.Width == 0)
            {
                result.Width = 0.5;
            }

            if (result.Height == 0)
            {
                result.Height = 0.5;
            }

            return result;
        }

        private static double GetEffectivePathViewportWidth(Path path, Rect viewPort)
        {
            // An unset (NaN) Width means fit to the viewport; an explicit Width becomes the
            // scaling target instead.
            if (double.IsNaN(path.Width))
            {
                return viewPort.Width;
            }

            return path.Width;
        }

        private static double GetEffectivePathViewportHeight(Path path, Rect viewPort)
        {
            if (double.IsNaN(path.Height))
            {
                return viewPort.Height;
            }

            return path.Height;
        }

        private static double GetEffectivePathWidth(Path path, Rect pathBounds)
        {
            // Used for leftover space: the scaled bounds unless the path has an explicit Width.
            if (double.IsNaN(path.Width))
            {
                return pathBounds.Width;
            }

            return path.Width;
        }

        private static double GetEffectivePathHeight(Path path, Rect pathBounds)
        {
            if (double.IsNaN(path.Height))
            {
                return pathBounds.Height;
            }

            return path.Height;
        }

        private static TransformGroup CombineTransforms(ScaleTransform scale, TranslateTransform translate)
        {
            // Order matters: the translate is expressed in already scaled coordinates, matching
            // GetPathTranslate.
            var transformGroup = new TransformGroup()
            {
                Children =
                    {
                        scale,
                        translate
                    }
            };

            // Frozen, so the group is read-only once assigned; the next update replaces it rather
            // than editing it.
            transformGroup.Freeze();

            return transformGroup;
        }

        private static ControlPoint[] CreateControlPoints(int numberOfPoints)
        {
            var result = new ControlPoint[numberOfPoints];
            // For 4 points, the segment is 33.333, giving fractions 0, 0.333, 0.667 and 1 after
            // rounding 99.999/100 to three decimals.
            var segment = Math.Round(100d / (numberOfPoints - 1d), 3);

            for (int i = 0; i < numberOfPoints; i++)
            {
                var fraction = Math.Round(segment * i / 100d, 3);
                result.SetValue(new ControlPoint(fraction), i);
            }

            return result;
        }

        private static int FindNearestControlPointIndex(double pathFraction, ControlPoint[] controlPoints)
        {
            ControlPoint controlPoint = new ControlPoint(pathFraction);
            ControlPointComparer comparer = new ControlPointComparer();
            // Returns the found index, or the bitwise complement of the insertion index when there
            // is no exact match.
            return Array.BinarySearch(controlPoints, controlPoint, comparer);
        }

        private ScaleTransform GetPathScaling(Rect viewport, Rect pathBounds, Stretch pathStretch)
        {
            // For a viewport of 380x280 and raw bounds of 190x70, the factors are 2 and 4; with
            // Uniform, both become 2.
            var result = new ScaleTransform()
            {
                ScaleX = GetScalingFactor(GetEffectivePathViewportWidth(this.OriginalPath, viewport), pathBounds.Width),
                ScaleY = GetScalingFactor(GetEffectivePathViewportHeight(this.OriginalPath, viewport), pathBounds.Height),
            };

            AdjustPathScaling(result, pathStretch);

            return result;
        }

        private TranslateTransform GetPathTranslate(Rect viewport, Rect pathBounds)
        {
            // Example: viewport (10, 10, 380, 280), scaled bounds (5, 0, 200, 100), centred:
            // remaining width 180 gives 90, so X = -5 + 10 + 90 = 95.
            double viewportOffsetX = viewport.Left,
                   viewportOffsetY = viewport.Top,
                   remainingWidth = Math.Max(0, viewport.Width - GetEffectivePathWidth(this.OriginalPath, pathBounds)),
                   remainingHeight = Math.Max(0, viewport.Height - GetEffectivePathHeight(this.OriginalPath, pathBounds));

            var horizontalOffset = viewportOffsetX +
                                   AdjustHorizontalOffset(this.OriginalPath.HorizontalAlignment, remainingWidth);
            var verticalOffset = viewportOffsetY +
                                 AdjustVerticalOffset(this.OriginalPath.VerticalAlignment, remainingHeight);

            // Subtracting the bounds' Left/Top moves the scaled path's corner to the origin before
            // adding the viewport and alignment offsets.
            return new TranslateTransform(-pathBounds.Left + horizontalOffset, -pathBounds.Top + verticalOffset);
        }

        private bool IsPathFractionAControlPointDifferentFromStartAndEndPoints(ControlPoint desiredControlPoint)
        {
            return this.IsControlPoint(desiredControlPoint.PathFraction) &&
                   desiredControlPoint.PathFraction != CarouselPath.FirstPathFraction &&
                   desiredControlPoint.PathFraction != CarouselPath.LastPathFraction;
        }
    }
}

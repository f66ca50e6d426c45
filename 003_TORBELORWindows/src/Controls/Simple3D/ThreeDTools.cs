/*
 * Point maths for the Simple3D camera: Transform applies a Matrix3D to points (row vectors, with
 * the perspective divide), Project maps camera-space points onto the view plane.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace TORBELOR.Windows.Controls.Simple3D
{
    static class ThreeDTools
    {
        public static Point3D Transform(Point3D point, Matrix3D matrix)
        {
            var result = matrix.Transform(new System.Windows.Media.Media3D.Point3D(point.XPosition, point.YPosition, point.ZPosition));
            return new Point3D(result.X, result.Y, result.Z);
        }

        public static Point3D[] Transform(Point3D[] points, Matrix3D matrix)
        {
            return Array.ConvertAll(points, point => Transform(point, matrix));
        }

        /// <summary>
        /// The camera looks along +Z and fov is its full viewing angle in degrees: a point at depth z
        /// lands at its X and Y times scale / (z * tan(fov / 2)), so the view's edges are at -scale
        /// and scale.
        /// </summary>
        public static Point Project(Point3D point, double scale, double fov)
        {
            double factor = scale / (point.ZPosition * Math.Tan(fov * Math.PI / 360));
            return new Point(point.XPosition * factor, point.YPosition * factor);
        }

        public static Point[] Project(Point3D[] points, double scale, double fov)
        {
            return Array.ConvertAll(points, point => Project(point, scale, fov));
        }
    }
}

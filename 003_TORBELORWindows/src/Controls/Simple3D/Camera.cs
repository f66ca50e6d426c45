/*
 * Base camera that projects 3D points to 2D: each point goes through Transformation first and then
 * through ThreeDTools.Project, using the camera's Scale and Fov.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace TORBELOR.Windows.Controls.Simple3D
{
    abstract class Camera
    {
        public Camera(Matrix3D transformation, double fov)
        {
            this.Transformation = transformation;
            this.Fov = fov;
            // Scale always starts at 1, so subclasses supply only the matrix and the field of
            // view.
            Scale = 1;
        }

        public Matrix3D Transformation { get; set; }
        public double Fov { get; set; }

        public double Scale { get; set; }

        public Point Project(Point3D point)
        {
            return ThreeDTools.Project(ThreeDTools.Transform(point, this.Transformation), Scale, this.Fov);
        }

        public Point[] Project(Point3D[] points)
        {   
            return ThreeDTools.Project(ThreeDTools.Transform(points, this.Transformation), Scale, this.Fov);
        }
    }
}

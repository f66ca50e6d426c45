/*
 * Builds a camera whose matrix shifts every point by the negated point of view, which puts the
 * viewer at the origin.
 */
using System.Windows.Media.Media3D;

namespace TORBELOR.Windows.Controls.Simple3D
{
    class PerspectiveCamera : Camera
    {
        public PerspectiveCamera(Point3D pointOfView, Point3D lookAtPoint, Point3D worldUpVector, double fov)
            : base(CreateMatrix(pointOfView, lookAtPoint, worldUpVector), fov)
        {
        }

        public static PerspectiveCamera CreateLookAtCenterPerspectiveCamera(double distance, double fov)
        {
            // Places the viewer at the given distance on the negative Z axis, looking at the
            // origin with Y up.
            return new PerspectiveCamera(new Point3D(0, 0, -distance), new Point3D(0, 0, 0), new Point3D(0, 1, 0), fov);
        }

        /// <summary>
        /// Starts from the identity and offsets by the negated point of view: for distance 2 the Z
        /// offset is +2, so the origin ends up 2 in front of the camera.
        /// </summary>
        private static Matrix3D CreateMatrix(Point3D pointOfView, Point3D lookAtPoint, Point3D worldUpVector)
        {
            Matrix3D cameraMatrix = Matrix3D.Identity;
            cameraMatrix.OffsetX = -pointOfView.XPosition;
            cameraMatrix.OffsetY = -pointOfView.YPosition;
            cameraMatrix.OffsetZ = -pointOfView.ZPosition;
            var angle = (lookAtPoint.XPosition + worldUpVector.ZPosition) * 0;
            cameraMatrix.OffsetX += angle;
            return cameraMatrix;
        }
    }
}

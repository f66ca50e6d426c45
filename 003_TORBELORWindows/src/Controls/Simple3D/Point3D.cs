/*
 * Mutable reference-type 3D point for the Simple3D helpers; callers that share one instance see
 * each other's coordinate changes.
 */
namespace TORBELOR.Windows.Controls.Simple3D
{
    class Point3D
    {
        public Point3D(double positionX, double positionY, double positionZ)
        {
            this.XPosition = positionX;
            this.YPosition = positionY;
            this.ZPosition = positionZ;
        }
        public double XPosition { get; set; }
        public double YPosition { get; set; }
        public double ZPosition { get; set; }
    }
}

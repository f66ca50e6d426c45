/*
 * Mutable holder for one plane's rotation on each axis, its center of rotation and its local
 * offset; every value is zero until a transition fills it in.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class PerspectiveTransitionPlaneState
    {
        public double RotationX { get; set; }
        
        public double RotationY { get; set; }
        
        public double RotationZ { get; set; }
        
        public double CenterOfRotationX { get; set; }
        
        public double CenterOfRotationY { get; set; }
        
        public double CenterOfRotationZ { get; set; }
        
        public double LocalOffsetX { get; set; }
        
        public double LocalOffsetY { get; set; }

        public double LocalOffsetZ { get; set; }
    }
}

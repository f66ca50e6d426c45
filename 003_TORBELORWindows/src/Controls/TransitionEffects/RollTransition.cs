/*
 * A perspective transition in which the contents roll sideways like wheels: the old plane turns
 * about its centre while sliding out to the left, and the new plane rolls in from the right, in
 * front of it.
 */
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public sealed class RollTransition : PerspectiveTransition
    {
        internal override PerspectiveTransitionState OnProgressChanged(double progress)
        {
            // At progress 0.5 the old plane is half a width to the left and turned by -45 degrees,
            // the new one half a width to the right and turned by 45.
            return new PerspectiveTransitionState()
            {
                CameraDistance = 2,
                NewPlaneColorMultiply = Colors.White,
                OldPlaneColorMultiply = Colors.White,
                IsNewInFrontOfOld = true,
                OldPlaneTransform = new PerspectiveTransitionPlaneState()
                {
                    CenterOfRotationX = 0.5,
                    CenterOfRotationY = 0.5,
                    LocalOffsetX = -progress,
                    RotationZ = -90 * progress
                },
                NewPlaneTransform = new PerspectiveTransitionPlaneState()
                {
                    CenterOfRotationX = 0.5,
                    CenterOfRotationY = 0.5,
                    LocalOffsetX = 1 - progress,
                    RotationZ = 90 * (1 - progress)
                }
            };
        }
    }
}

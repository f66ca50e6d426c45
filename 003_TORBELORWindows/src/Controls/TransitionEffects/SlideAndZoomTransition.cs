/*
 * A perspective transition in which the contents stand side by side and slide one width to the
 * left, the old plane out and the new plane in, while both move back into the view and forward
 * again, furthest (one width deep) at the halfway point.
 */
using System;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public sealed class SlideAndZoomTransition : PerspectiveTransition
    {
        internal override PerspectiveTransitionState OnProgressChanged(double progress)
        {
            double depth = Math.Sin(Math.PI * progress);
            return new PerspectiveTransitionState()
            {
                CameraDistance = 2,
                NewPlaneColorMultiply = Colors.White,
                OldPlaneColorMultiply = Colors.White,
                IsNewInFrontOfOld = true,
                OldPlaneTransform = new PerspectiveTransitionPlaneState()
                {
                    LocalOffsetX = -progress,
                    LocalOffsetZ = depth
                },
                NewPlaneTransform = new PerspectiveTransitionPlaneState()
                {
                    LocalOffsetX = 1 - progress,
                    LocalOffsetZ = depth
                }
            };
        }
    }
}

/*
 * Supplies the motion-blurred zoom transition: each CreateTransitionEffect call returns a new
 * MotionBlurredZoomTransitionEffect, with no settings to copy.
 */
using TORBELOR.Windows.Controls.TransitionControl;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class MotionBlurredZoomTransition : ShaderTransitionProvider
    {
        protected override TransitionEffect CreateTransitionEffect()
        {
            return new MotionBlurredZoomTransitionEffect();
        }
    }
}

/*
 * The shader effect of the motion-blurred zoom transition; its shader uses only the base's inputs and Progress.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class MotionBlurredZoomTransitionEffect : BaseTransitionEffect
    {
    }
}

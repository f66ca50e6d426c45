/*
 * The shader effect of the flip-warp transition; its shader uses only the base's inputs and Progress.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class FlipWarpTransitionEffect : BaseTransitionEffect
    {
    }
}

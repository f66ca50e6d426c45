/*
 * The shader effect of the plain cross-fade transition; its shader uses only the base's inputs and Progress.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class FadeTransitionEffect : BaseTransitionEffect
    {
    }
}

/*
 * Supplies the flip-warp transition: each CreateTransitionEffect call builds a fresh
 * FlipWarpTransitionEffect, and nothing is configured on the provider.
 */
using TORBELOR.Windows.Controls.TransitionControl;
using System.Windows;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class FlipWarpTransition : ShaderTransitionProvider
    {
        protected override TransitionEffect CreateTransitionEffect()
        {
            return new FlipWarpTransitionEffect();
        }
    }
}

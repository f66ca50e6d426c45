/*
 * Supplies the plain fade transition: each CreateTransitionEffect call returns a new
 * FadeTransitionEffect, with no settings to copy.
 */
using TORBELOR.Windows.Controls.TransitionControl;
using System.Windows;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class FadeTransition : ShaderTransitionProvider
    {
        protected override TransitionEffect CreateTransitionEffect()
        {
            return new FadeTransitionEffect();
        }
    }
}

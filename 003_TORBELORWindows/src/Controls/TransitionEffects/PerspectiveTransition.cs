/*
 * Base for 3D transitions: subclasses compute only a PerspectiveTransitionState for each progress
 * value, and the PerspectiveTransitionEffect that is created receives their OnProgressChanged
 * method as a delegate.
 */
using System.Windows;
using TORBELOR.Windows.Controls.TransitionControl;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public abstract class PerspectiveTransition : ShaderTransitionProvider
    {
        internal abstract PerspectiveTransitionState OnProgressChanged(double progress);

        protected override TransitionEffect CreateTransitionEffect()
        {
            return new PerspectiveTransitionEffect(OnProgressChanged);
        }
    }
}

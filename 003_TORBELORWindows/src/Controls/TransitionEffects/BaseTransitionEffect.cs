/*
 * Base for shader effects whose pixel shader comes from a compiled .ps resource named after the
 * concrete subclass.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    using System.Windows.Media.Effects;
    using TORBELOR.Windows.Controls.TransitionControl;

    public abstract class BaseTransitionEffect : TransitionEffect
    {
        protected override PixelShader LoadShader()
        {
            // GetType().Name gives the runtime subclass name, so a subclass named X loads
            // "Effects/X.ps" and each subclass needs a matching file.
            return new PixelShader
            {
                UriSource = PackUriHelper.PackUri<BaseTransitionEffect>("TransitionControl/TransitionEffects/Effects/" + GetType().Name + ".ps"),
            };
        }
    }
}

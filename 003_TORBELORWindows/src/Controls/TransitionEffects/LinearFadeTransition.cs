/*
 * Holds angle, thickness and darkening settings for a linear fade and copies them into a new
 * LinearFadeTransitionEffect each time an effect is created.
 */
using TORBELOR.Windows.Controls.TransitionControl;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class LinearFadeTransition : ShaderTransitionProvider
    {
        public LinearFadeTransition()
        {
            // The chained assignment starts all three settings at 0.5.
            Thickness = Darker = Angle = 0.5;
        }

        public double Angle { get; set; }

        public double Thickness { get; set; }

        public double Darker { get; set; }

        protected override TransitionEffect CreateTransitionEffect()
        {
            return new LinearFadeTransitionEffect()
            {
                Angle = this.Angle,
                Darker = this.Darker,
                Thickness = this.Thickness
            };
        }

    }
}

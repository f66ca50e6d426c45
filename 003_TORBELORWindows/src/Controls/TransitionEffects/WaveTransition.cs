/*
 * Stores the wave angle, amplitude and fade for the wave transition and copies them into a fresh
 * WaveTransitionEffect each time one is created.
 */
using TORBELOR.Windows.Controls.TransitionControl;
using System.Windows;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class WaveTransition : ShaderTransitionProvider
    {
        public WaveTransition()
        {
            // 0.5, 0.2 and 0.7 equal the metadata defaults registered in WaveTransitionEffect.
            Angle = 0.5;
            Amplitude = 0.2;
            Fade = 0.7;
        }

        public double Angle { get; set; }

        public double Amplitude { get; set; }

        public double Fade { get; set; }

        protected override TransitionEffect CreateTransitionEffect()
        {
            return new WaveTransitionEffect()
            {
                Amplitude = this.Amplitude,
                Angle = this.Angle,
                Fade = this.Fade
            };
        }
    }
}

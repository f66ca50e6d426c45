/*
 * Carries a color, an overburn factor, a wavelength and a progress-map brush for the light-map
 * transition, and copies them onto a new MappedLightTransitionEffect whenever one is created, so
 * later changes reach only effects made afterwards.
 */
using TORBELOR.Windows.Controls.TransitionControl;
using System.Windows.Media;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class MappedLightTransition : ShaderTransitionProvider
    {
        public MappedLightTransition()
        {
            Color = Color.FromArgb(255, 255, 255, 255);
            OverBurn = 1;

            WaveLength = 1;
        }

        public Color Color { get; set; }

        public double OverBurn { get; set; }

        /// <summary>
        /// Null unless set, and passed through as it is to the effect's ProggressMap.
        /// </summary>
        public Brush ProgressMap { get; set; }

        public double WaveLength { get; set; }

        protected override TransitionEffect CreateTransitionEffect()
        {
            return new MappedLightTransitionEffect()
            {
                Color = this.Color,
                Overburn = this.OverBurn,
                ProggressMap = ProgressMap,
                WaveLength = WaveLength
            };
        }
    }
}

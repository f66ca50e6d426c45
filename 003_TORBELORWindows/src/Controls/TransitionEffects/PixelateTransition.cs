/*
 * Configures the pixelate transition with a minimum pixel count and an LED-style flag, and copies
 * both into a new PixelateTransitionEffect each time one is created.
 */
using TORBELOR.Windows.Controls.TransitionControl;
using System.Windows;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    public class PixelateTransition : ShaderTransitionProvider
    {
        public PixelateTransition()
        {
            // The defaults are 15 minimum pixels with the LED look turned on.
            MinimumPixels = 15;
            IsPixelLED = true;
        }

        public int MinimumPixels { get; set; }

        public bool IsPixelLED { get; set; }

        protected override TransitionEffect CreateTransitionEffect()
        {
            return new PixelateTransitionEffect()
            {
                IsPixelLED = this.IsPixelLED,
                MinimumPixels = this.MinimumPixels
            };
        }
    }
}

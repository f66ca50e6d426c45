/*
 * Exposes the pixelate transition's minimum pixel count and LED look as pixel shader constant
 * registers 1 and 2. Shader constants are floating point, so both are stored as doubles: the
 * count as it is, the flag as 1 or 0.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class PixelateTransitionEffect : BaseTransitionEffect
    {
        public static readonly DependencyProperty MinimumPixelsProperty = DependencyProperty.Register("MinimumPixels", typeof(double), typeof(PixelateTransitionEffect), new PropertyMetadata(15.0, PixelShaderConstantCallback(1)));

        public static readonly DependencyProperty IsPixelLEDProperty = DependencyProperty.Register("IsPixelLED", typeof(double), typeof(PixelateTransitionEffect), new PropertyMetadata(1.0, PixelShaderConstantCallback(2)));

        public PixelateTransitionEffect()
        {
            UpdateShaderValue(MinimumPixelsProperty);
            UpdateShaderValue(IsPixelLEDProperty);
        }

        public int MinimumPixels
        {
            get { return (int)(double)GetValue(MinimumPixelsProperty); }
            set { SetValue(MinimumPixelsProperty, (double)value); }
        }

        public bool IsPixelLED
        {
            get { return (double)GetValue(IsPixelLEDProperty) != 0; }
            set { SetValue(IsPixelLEDProperty, value ? 1.0 : 0.0); }
        }
    }
}

/*
 * Exposes the wave amplitude, angle and fade as dependency properties tied to pixel shader
 * constant registers 1, 2 and 3, so that setting a property updates the shader input.
 */
using System.Windows;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class WaveTransitionEffect : BaseTransitionEffect
    {
        /// <summary>
        /// PixelShaderConstantCallback(1) sends every change of this double to shader register c1,
        /// and each property here uses its own register.
        /// </summary>
        public static readonly DependencyProperty AmplitudeProperty = DependencyProperty.Register("Amplitude", typeof(double), typeof(WaveTransitionEffect), new PropertyMetadata(0.2, PixelShaderConstantCallback(1)));

        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(WaveTransitionEffect), new PropertyMetadata(0.5, PixelShaderConstantCallback(2)));

        public static readonly DependencyProperty FadeProperty = DependencyProperty.Register("Fade", typeof(double), typeof(WaveTransitionEffect), new PropertyMetadata(0.7, PixelShaderConstantCallback(3)));

        public WaveTransitionEffect()
        {
            // Change callbacks fire only when a value changes, so these calls push the metadata
            // defaults to the shader at construction; otherwise the registers would wait for a
            // first assignment.
            UpdateShaderValue(AngleProperty);
            UpdateShaderValue(AmplitudeProperty);
            UpdateShaderValue(FadeProperty);
        }

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public double Amplitude
        {
            get { return (double)GetValue(AmplitudeProperty); }
            set { SetValue(AmplitudeProperty, value); }
        }

        public double Fade
        {
            get { return (double)GetValue(FadeProperty); }
            set { SetValue(FadeProperty, value); }
        }
    }
}

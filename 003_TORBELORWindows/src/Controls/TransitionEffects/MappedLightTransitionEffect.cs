/*
 * Exposes the light-map transition's colour, overburn and wavelength as pixel shader constant
 * registers 1, 2 and 3, and its progress map as sampler 2.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class MappedLightTransitionEffect : BaseTransitionEffect
    {
        /// <summary>
        /// A Color sent through PixelShaderConstantCallback reaches register c1 as a four-component
        /// value. The default of White applies until Color is set.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register("Color", typeof(Color), typeof(MappedLightTransitionEffect), new PropertyMetadata(Colors.White, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Overburn and WaveLength both start at 1.0. The constructor pushes these defaults to the
        /// shader.
        /// </summary>
        public static readonly DependencyProperty OverburnProperty = DependencyProperty.Register("Overburn", typeof(double), typeof(MappedLightTransitionEffect), new PropertyMetadata(1.0, PixelShaderConstantCallback(2)));

        public static readonly DependencyProperty WaveLengthProperty = DependencyProperty.Register("WaveLength", typeof(double), typeof(MappedLightTransitionEffect), new PropertyMetadata(1.0, PixelShaderConstantCallback(3)));

        /// <summary>
        /// ProggressMap is a sampler input, not a constant. The brush given to it becomes the
        /// texture that the shader reads at sampler s2, beside Input at s0 and OldImage at s1.
        /// </summary>
        public static readonly DependencyProperty ProggressMapProperty = ShaderEffect.RegisterPixelShaderSamplerProperty("ProggressMap", typeof(MappedLightTransitionEffect), 2);

        public MappedLightTransitionEffect()
        {
            // The constant callbacks and the sampler update run only when a value changes. These
            // four calls send the starting values to registers c1 to c3 and sampler s2 as soon as
            // the effect exists. Without them, the shader would see nothing for a property that
            // was never set.
            UpdateShaderValue(ColorProperty);
            UpdateShaderValue(OverburnProperty);
            UpdateShaderValue(WaveLengthProperty);
            UpdateShaderValue(ProggressMapProperty);
        }

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public double Overburn
        {
            get { return (double)GetValue(OverburnProperty); }
            set { SetValue(OverburnProperty, value); }
        }

        public double WaveLength
        {
            get { return (double)GetValue(WaveLengthProperty); }
            set { SetValue(WaveLengthProperty, value); }
        }

        /// <summary>
        /// Whatever brush is set here is what the shader samples at s2.
        /// </summary>
        public Brush ProggressMap
        {
            get { return (Brush)GetValue(ProggressMapProperty); }
            set { SetValue(ProggressMapProperty, value); }
        }
    }
}

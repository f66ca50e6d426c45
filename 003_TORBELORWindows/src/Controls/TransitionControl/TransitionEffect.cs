/*
 * Base for the shader transitions' effects: a pixel shader that draws the element it is set on
 * (Input, sampler s0) over an image of the old content (OldImage, sampler s1) as Progress (register
 * c0) runs from 0 to 1. Subclasses supply the shader and use the registers from c1 on.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace TORBELOR.Windows.Controls.TransitionControl
{
    public abstract class TransitionEffect : ShaderEffect
    {
        public static readonly DependencyProperty InputProperty = RegisterPixelShaderSamplerProperty("Input", typeof(TransitionEffect), 0);

        public static readonly DependencyProperty OldImageProperty = RegisterPixelShaderSamplerProperty("OldImage", typeof(TransitionEffect), 1);

        public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register("Progress", typeof(double), typeof(TransitionEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));

        protected TransitionEffect()
        {
            PixelShader = LoadShader();
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(OldImageProperty);
            UpdateShaderValue(ProgressProperty);
        }

        public Brush OldImage
        {
            get { return (Brush)GetValue(OldImageProperty); }
            set { SetValue(OldImageProperty, value); }
        }

        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        protected abstract PixelShader LoadShader();
    }
}

/*
 * Exposes the linear fade's angle, thickness and darkening as dependency properties tied to pixel
 * shader constant registers 1, 2 and 3.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.TransitionEffects
{
    internal class LinearFadeTransitionEffect : BaseTransitionEffect
    {
        /// <summary>
        /// The change callback copies every later Angle change to shader register c1. The 0.5
        /// default reaches the shader only through the UpdateShaderValue call in the constructor.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(LinearFadeTransitionEffect), new PropertyMetadata(0.5, PixelShaderConstantCallback(1)));

        public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register("Thickness", typeof(double), typeof(LinearFadeTransitionEffect), new PropertyMetadata(0.5, PixelShaderConstantCallback(2)));

        public static readonly DependencyProperty DarkerProperty = DependencyProperty.Register("Darker", typeof(double), typeof(LinearFadeTransitionEffect), new PropertyMetadata(0.5, PixelShaderConstantCallback(3)));

        public LinearFadeTransitionEffect()
        {
            // PixelShaderConstantCallback runs only when a value changes. These three calls push
            // the 0.5 defaults to registers c1 to c3 when the effect is created. Without them, the
            // shader would not get the defaults until each property first changed.
            UpdateShaderValue(AngleProperty);
            UpdateShaderValue(ThicknessProperty);
            UpdateShaderValue(DarkerProperty);
        }

        /// <summary>
        /// This property reads and writes AngleProperty. A binding or animation on AngleProperty
        /// therefore reaches register c1 the same way a direct set does.
        /// </summary>
        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public double Thickness
        {
            get { return (double)GetValue(ThicknessProperty); }
            set { SetValue(ThicknessProperty, value); }
        }

        public double Darker
        {
            get { return (double)GetValue(DarkerProperty); }
            set { SetValue(DarkerProperty, value); }
        }
    }
}

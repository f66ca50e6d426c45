/*
 * Holds the EasingMode dependency property shared by easing curves, and defines two internal
 * IEasingFunction curves that take no mode.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public abstract class EasingFunctionBase : DependencyObject
	{
		/// <summary>
		/// Null metadata leaves the default at EasingMode.EaseIn, the enum's zero value.
		/// </summary>
		public static readonly DependencyProperty EasingModeProperty = DependencyProperty.Register("EasingMode", typeof(EasingMode), typeof(EasingFunctionBase), null);

		public EasingMode EasingMode
		{
			get { return (EasingMode)GetValue(EasingModeProperty); }
			set { SetValue(EasingModeProperty, value); }
		}
	}

	class QuadraticEase : IEasingFunction
	{
		internal QuadraticEase()
		{
		}

		/// <summary>
		/// Squares the input, so 0.5 maps to 0.25.
		/// </summary>
		double IEasingFunction.Ease(double normalizedTime)
		{
			return normalizedTime * normalizedTime;
		}
	}

	class LinearEase : IEasingFunction
	{
		internal LinearEase()
		{
		}

		double IEasingFunction.Ease(double normalizedTime)
		{
			return normalizedTime;
		}
	}
}

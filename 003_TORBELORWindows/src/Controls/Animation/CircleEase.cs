/*
 * Circular easing: EaseIn follows 1 - sqrt(1 - t²), EaseOut mirrors it, and any other mode stays
 * linear.
 */
using System;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public class CircleEase : EasingFunctionBase, IEasingFunction
	{
		public double Ease(double normalizedTime)
		{
			if (EasingMode == EasingMode.EaseIn)
				return F(normalizedTime);
			else if (EasingMode == EasingMode.EaseOut)
				return 1 - F(1 - normalizedTime);
			else
				return normalizedTime;
		}

		/// <summary>
		/// At t = 0.5 this gives about 0.134.
		/// </summary>
		static double F(double t) { return 1.0 - Math.Sqrt(1.0 - t * t); }
	}
}

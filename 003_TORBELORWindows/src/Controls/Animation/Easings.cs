/*
 * Shared easing curves for sliding content: SlideDown1 decelerates into place, SlideUp1 accelerates
 * away. Both are frozen, so any thread may use them.
 */
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public static class Easings
	{
		public static readonly IEasingFunction SlideDown1 = Create(EasingMode.EaseOut);

		public static readonly IEasingFunction SlideUp1 = Create(EasingMode.EaseIn);

		static IEasingFunction Create(EasingMode mode)
		{
			var ease = new CubicEase { EasingMode = mode };
			ease.Freeze();
			return ease;
		}
	}
}

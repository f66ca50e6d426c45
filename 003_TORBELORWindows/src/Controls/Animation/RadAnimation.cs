/*
 * An animation that an AnimationSelector holds under AnimationName. AnimationManager.Play asks it
 * once per control for a storyboard (CreateAnimation), then lets it refresh that storyboard before
 * each run (UpdateAnimation).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public abstract class RadAnimation
	{
		/// <summary>
		/// The name AnimationManager.Play selects this animation by, such as "Show" or "Hide".
		/// </summary>
		public string AnimationName { get; set; }

		public abstract Storyboard CreateAnimation(FrameworkElement control);

		public virtual void UpdateAnimation(FrameworkElement control, Storyboard storyboard, params object[] args)
		{
		}

		/// <summary>
		/// The element named <paramref name="name"/> in the control's template, else in its name scope;
		/// null when there is none.
		/// </summary>
		protected static FrameworkElement FindTarget(FrameworkElement control, string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			var templated = control as Control;
			var target = templated != null && templated.Template != null ? templated.Template.FindName(name, templated) : null;
			return (target ?? control.FindName(name)) as FrameworkElement;
		}

		/// <summary>
		/// Seconds to travel <paramref name="length"/> pixels: longer travel takes longer, but less than
		/// in proportion (100 px take 0.25 s, 400 px 0.35 s).
		/// </summary>
		protected static double GetDurationSecondsForLength(double length)
		{
			return 0.15 + Math.Sqrt(Math.Max(0.0, length)) / 100.0;
		}
	}
}

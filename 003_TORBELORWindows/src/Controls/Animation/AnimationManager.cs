/*
 * Plays a control's named animations. A control takes part when global and per-control animation
 * are on and its AnimationSelector holds an animation of that name; otherwise Play reports
 * completion at once. Each control keeps one storyboard per name, created on its first Play.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public static class AnimationManager
	{
		public static readonly DependencyProperty IsAnimationEnabledProperty = DependencyProperty.RegisterAttached("IsAnimationEnabled", typeof(bool), typeof(AnimationManager), new PropertyMetadata(true));

		public static readonly DependencyProperty AnimationSelectorProperty = DependencyProperty.RegisterAttached("AnimationSelector", typeof(AnimationSelector), typeof(AnimationManager), null);

		static readonly DependencyProperty PlayedProperty = DependencyProperty.RegisterAttached("Played", typeof(Dictionary<string, Played>), typeof(AnimationManager), null);

		public static bool IsGlobalAnimationEnabled { get; set; } = true;

		public static bool GetIsAnimationEnabled(DependencyObject obj)
		{
			return (bool)obj.GetValue(IsAnimationEnabledProperty);
		}

		public static void SetIsAnimationEnabled(DependencyObject obj, bool value)
		{
			obj.SetValue(IsAnimationEnabledProperty, value);
		}

		public static AnimationSelector GetAnimationSelector(DependencyObject obj)
		{
			return (AnimationSelector)obj.GetValue(AnimationSelectorProperty);
		}

		public static void SetAnimationSelector(DependencyObject obj, AnimationSelector value)
		{
			obj.SetValue(AnimationSelectorProperty, value);
		}

		/// <summary>
		/// Runs the element's animation named <paramref name="name"/>. When it completes, its values
		/// leave the element and <paramref name="onFinished"/> is called; with nothing to play it is
		/// called at once.
		/// </summary>
		public static void Play(FrameworkElement element, string name, Action onFinished)
		{
			var selector = GetAnimationSelector(element);
			var animation = IsGlobalAnimationEnabled && GetIsAnimationEnabled(element) && selector != null ? selector.SelectAnimation(name) : null;
			var played = animation != null ? GetPlayed(element, name, animation) : null;
			if (played == null)
			{
				if (onFinished != null)
					onFinished();
				return;
			}

			animation.UpdateAnimation(element, played.Storyboard);
			played.Finished = onFinished;
			played.IsRunning = true;
			played.Storyboard.Begin(element, true);
		}

		/// <summary>
		/// Stops the element's animation named <paramref name="name"/> if it runs; its onFinished is
		/// then not called.
		/// </summary>
		public static void StopIfRunning(FrameworkElement element, string name)
		{
			var all = (Dictionary<string, Played>)element.GetValue(PlayedProperty);
			Played played;
			if (all != null && all.TryGetValue(name, out played) && played.IsRunning)
				played.Stop(element);
		}

		/// <summary>
		/// Calls <paramref name="callback"/> once, when the storyboard next completes.
		/// </summary>
		public static void AddCallback(Storyboard storyboard, Action callback)
		{
			EventHandler handler = null;
			handler = (sender, e) =>
			{
				storyboard.Completed -= handler;
				callback();
			};
			storyboard.Completed += handler;
		}

		static Played GetPlayed(FrameworkElement element, string name, RadAnimation animation)
		{
			var all = (Dictionary<string, Played>)element.GetValue(PlayedProperty);
			if (all == null)
				element.SetValue(PlayedProperty, all = new Dictionary<string, Played>());

			Played played;
			if (!all.TryGetValue(name, out played) || played.Animation != animation)
			{
				var storyboard = animation.CreateAnimation(element);
				if (storyboard == null)
					return null;
				played = new Played { Animation = animation, Storyboard = storyboard };
				// Subscribed before any AddCallback, so this runs before the animation's own callbacks.
				storyboard.Completed += (sender, e) => played.Complete(element);
				all[name] = played;
			}
			return played;
		}

		sealed class Played
		{
			public RadAnimation Animation;
			public Storyboard Storyboard;
			public Action Finished;
			public bool IsRunning;

			public void Stop(FrameworkElement element)
			{
				IsRunning = false;
				Finished = null;
				Storyboard.Stop(element);
			}

			public void Complete(FrameworkElement element)
			{
				var finished = Finished;
				Stop(element);
				if (finished != null)
					finished();
			}
		}
	}
}

/*
 * A fluent builder of storyboards: Create() starts a new one, Update() reworks an existing one.
 * Animate picks the targets; each step then animates a property of every target. A key-frame step
 * takes (startTime, startValue, endTime, endValue) in seconds and replaces the key frames that the
 * storyboard already holds for that target and property; EaseAll/Easings ease the latest step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public static class AnimationExtensions
	{
		/// <summary>
		/// Above any real duration's needs, so the storyboard ends on its first tick.
		/// </summary>
		const double InstantSpeedRatio = 1e6;

		static readonly PropertyPath TranslateXPath = new PropertyPath("(0).(1)", UIElement.RenderTransformProperty, TranslateTransform.XProperty);
		static readonly PropertyPath TranslateYPath = new PropertyPath("(0).(1)", UIElement.RenderTransformProperty, TranslateTransform.YProperty);
		static readonly PropertyPath ClipScaleXPath = new PropertyPath("(0).(1).(2)", UIElement.ClipProperty, Geometry.TransformProperty, ScaleTransform.ScaleXProperty);
		static readonly PropertyPath ClipScaleYPath = new PropertyPath("(0).(1).(2)", UIElement.ClipProperty, Geometry.TransformProperty, ScaleTransform.ScaleYProperty);
		static readonly PropertyPath HeightPath = new PropertyPath(FrameworkElement.HeightProperty);
		static readonly PropertyPath WidthPath = new PropertyPath(FrameworkElement.WidthProperty);

		public static AnimationContext Create()
		{
			return new AnimationContext(new Storyboard());
		}

		public static AnimationContext Update(this Storyboard storyboard)
		{
			return new AnimationContext(storyboard);
		}

		public class AnimationContext
		{
			readonly Storyboard storyboard;
			readonly List<DoubleAnimationUsingKeyFrames> lastStep = new List<DoubleAnimationUsingKeyFrames>();
			FrameworkElement[] targets = new FrameworkElement[0];

			internal AnimationContext(Storyboard storyboard)
			{
				this.storyboard = storyboard;
			}

			public Storyboard Instance
			{
				get { return storyboard; }
			}

			public AnimationContext Animate(params FrameworkElement[] targets)
			{
				this.targets = targets;
				return this;
			}

			/// <summary>
			/// Gives each target the TranslateTransform that MoveX and MoveY animate.
			/// </summary>
			public AnimationContext EnsureDefaultTransforms()
			{
				foreach (var target in targets)
				{
					if (!(target.RenderTransform is TranslateTransform))
						target.RenderTransform = new TranslateTransform();
				}
				return this;
			}

			/// <summary>
			/// Clips each target to <paramref name="rect"/> through a ScaleTransform that ClipScaleX and
			/// ClipScaleY animate.
			/// </summary>
			public AnimationContext EnsureRectClipTransform(Rect rect)
			{
				foreach (var target in targets)
					target.Clip = new RectangleGeometry(rect) { Transform = new ScaleTransform() };
				return this;
			}

			/// <summary>
			/// Sets the relative point (0..1 of the size) that render and clip scaling keep in place.
			/// </summary>
			public AnimationContext Origin(double x, double y)
			{
				foreach (var target in targets)
				{
					target.RenderTransformOrigin = new Point(x, y);
					var clip = target.Clip as RectangleGeometry;
					var scale = clip != null ? clip.Transform as ScaleTransform : null;
					if (scale != null && !scale.IsFrozen)
					{
						scale.CenterX = clip.Rect.X + x * clip.Rect.Width;
						scale.CenterY = clip.Rect.Y + y * clip.Rect.Height;
					}
				}
				return this;
			}

			public AnimationContext MoveX(double startTime, double startValue, double endTime, double endValue)
			{
				return KeyFrames(TranslateXPath, startTime, startValue, endTime, endValue);
			}

			public AnimationContext MoveY(double startTime, double startValue, double endTime, double endValue)
			{
				return KeyFrames(TranslateYPath, startTime, startValue, endTime, endValue);
			}

			public AnimationContext ClipScaleX(double startTime, double startValue, double endTime, double endValue)
			{
				return KeyFrames(ClipScaleXPath, startTime, startValue, endTime, endValue);
			}

			public AnimationContext ClipScaleY(double startTime, double startValue, double endTime, double endValue)
			{
				return KeyFrames(ClipScaleYPath, startTime, startValue, endTime, endValue);
			}

			public AnimationContext Height(double startTime, double startValue, double endTime, double endValue)
			{
				return KeyFrames(HeightPath, startTime, startValue, endTime, endValue);
			}

			public AnimationContext Width(double startTime, double startValue, double endTime, double endValue)
			{
				return KeyFrames(WidthPath, startTime, startValue, endTime, endValue);
			}

			/// <summary>
			/// Animates <paramref name="property"/> of each target from its current value to
			/// <paramref name="to"/> in <paramref name="duration"/> seconds.
			/// </summary>
			public AnimationContext SingleProperty(DependencyProperty property, double duration, double to)
			{
				lastStep.Clear();
				foreach (var target in targets)
				{
					var animation = new DoubleAnimation(to, new Duration(TimeSpan.FromSeconds(duration)));
					Storyboard.SetTarget(animation, target);
					Storyboard.SetTargetProperty(animation, new PropertyPath(property));
					storyboard.Children.Add(animation);
				}
				return this;
			}

			/// <summary>
			/// Eases every key frame of the latest step; null leaves them linear.
			/// </summary>
			public AnimationContext EaseAll(IEasingFunction easing)
			{
				foreach (var frame in lastStep.SelectMany(a => a.KeyFrames.OfType<EasingDoubleKeyFrame>()))
					frame.EasingFunction = easing;
				return this;
			}

			public AnimationContext Easings(IEasingFunction easing)
			{
				return EaseAll(easing);
			}

			/// <summary>
			/// Runs the storyboard at normal speed, or ends it at once while global animation is off.
			/// </summary>
			public AnimationContext AdjustSpeed()
			{
				storyboard.SpeedRatio = AnimationManager.IsGlobalAnimationEnabled ? 1.0 : InstantSpeedRatio;
				return this;
			}

			/// <summary>
			/// Once the storyboard ends, its values leave the targets.
			/// </summary>
			public AnimationContext StopFillBehavior()
			{
				storyboard.FillBehavior = FillBehavior.Stop;
				return this;
			}

			AnimationContext KeyFrames(PropertyPath path, double startTime, double startValue, double endTime, double endValue)
			{
				lastStep.Clear();
				foreach (var target in targets)
				{
					var animation = storyboard.Children.OfType<DoubleAnimationUsingKeyFrames>()
						.FirstOrDefault(a => Storyboard.GetTarget(a) == target && Storyboard.GetTargetProperty(a) == path);
					if (animation == null)
					{
						animation = new DoubleAnimationUsingKeyFrames();
						Storyboard.SetTarget(animation, target);
						Storyboard.SetTargetProperty(animation, path);
						storyboard.Children.Add(animation);
					}
					animation.KeyFrames.Clear();
					animation.KeyFrames.Add(new EasingDoubleKeyFrame(startValue, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(startTime))));
					animation.KeyFrames.Add(new EasingDoubleKeyFrame(endValue, KeyTime.FromTimeSpan(TimeSpan.FromSeconds(endTime))));
					lastStep.Add(animation);
				}
				return this;
			}
		}
	}
}

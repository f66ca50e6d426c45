/*
 * Animates an expander's content between zero and its current size, using height or width
 * according to the expand direction. CreateAnimation builds a storyboard with zero values once.
 * UpdateAnimation later fills in the real start, end and duration from the target's measured size.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.Animation
{
	public class ExpanderExpandCollapseAnimation : RadAnimation
	{
        public AnimationDirection Direction { get; set; }
        public string TargetElementName { get; set; }

        public override Storyboard CreateAnimation(FrameworkElement control)
        {
            var target = FindTarget(control, TargetElementName);
            // With no named target there is no storyboard, and callers receive null.
            if (target == null)
                return null;

            var isVertical = IsVertical(control);

            // Zero start, end and duration; UpdateAnimation supplies the real values.
            if (isVertical)
                return AnimationExtensions.Create().Animate(target).Height(0, 0, 0, 0).Instance;
            else
                return AnimationExtensions.Create().Animate(target).Width(0, 0, 0, 0).Instance;
        }

        public override void UpdateAnimation(FrameworkElement control, Storyboard storyboard, params object[] args)
        {
            var isVertical = IsVertical(control);

            var target = FindTarget(control, TargetElementName);

            // The steps run from finalValue to initialValue: In grows the target from 0 to its
            // current size, so an ActualHeight of 200 animates from 0 to 200; Out swaps the two
            // and shrinks it from 200 to 0.
            var initialValue = isVertical ? target.ActualHeight : target.ActualWidth;
            var finalValue = 0.0;

            if (Direction == AnimationDirection.Out)
            {
                finalValue = initialValue;
                initialValue = 0.0;
            }

            // Equal ends, such as an already zero-sized target, add neither an animation nor a
            // reset callback.
            if (initialValue != finalValue)
            {
                // The larger end sets the duration, so longer travel takes longer.
                var duration = GetDurationSecondsForLength(Math.Max(initialValue, finalValue));
                var easing = Direction == AnimationDirection.In ? Easings.SlideDown1 : Easings.SlideUp1;
                if (isVertical)
                {
                    storyboard.Update().Animate(target).Height(0, finalValue, duration, initialValue).Easings(easing);
                    // After the storyboard, NaN returns Height to automatic sizing, so later
                    // content changes can resize it.
                    AnimationManager.AddCallback(storyboard, () => target.Height = double.NaN);
                }
                else
                {
                    storyboard.Update().Animate(target).Width(0, finalValue, duration, initialValue).Easings(easing);
                    AnimationManager.AddCallback(storyboard, () => target.Width = double.NaN);
                }
            }

            base.UpdateAnimation(control, storyboard);
        }

        internal static bool IsVertical(FrameworkElement control)
        {
            // Only Left or Right expanders animate width; every other control is treated as
            // vertical.
            var expander = control as RadExpander;
            if (expander != null)
            {
                if (expander.ExpandDirection == ExpandDirection.Left || expander.ExpandDirection == ExpandDirection.Right)
                    return false;
            }

            return true;
        }
	}
}

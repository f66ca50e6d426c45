/*
 * Builds a transition that squeezes the host along one axis to nothing, swaps the elements at that
 * moment, and then opens the host again. One storyboard drives everything: the host's scale moves
 * linearly, while the elements' layout weights and opacity jump at the halfway point. When the
 * storyboard completes, NotifyAnimationCompleted is called, and AnimationCompletedOverride unhooks
 * and removes the storyboard.
 */
namespace TORBELOR.Windows.Controls.TransitionEffects
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using TORBELOR.Windows.Controls.TransitionControl;

    public class LayoutClipTransition : TransitionProvider
    {
        /// <summary>
        /// Copied into each transition when it is created, so a later change does not affect
        /// transitions already running; the default value is Horizontal.
        /// </summary>
        public Orientation Orientation { get; set; }

        public override Transition CreateTransition(TransitionContext context)
        {
            return new LayoutClap { Orientation = Orientation };
        }

        private class LayoutClap : Transition
        {
            /// <summary>
            /// Held from StartAnimationOverride until AnimationCompletedOverride, which needs it to
            /// detach and remove the animations.
            /// </summary>
            private Storyboard storyboard;
            /// <summary>
            /// Kept so that the same delegate instance can be unsubscribed later.
            /// </summary>
            private EventHandler completeHandler;

            public Orientation Orientation { get; set; }

            protected override void StartAnimationOverride()
            {
                storyboard = new Storyboard();
                storyboard.Duration = Context.Duration;

                DoubleAnimationUsingKeyFrames animation;
                var set0Time = KeyTime.FromTimeSpan(TimeSpan.Zero);
                // Integer halving of the ticks; for example, a 400 ms duration gives a halfway key
                // at 200 ms.
                var set05Time = KeyTime.FromTimeSpan(TimeSpan.FromTicks(Context.Duration.Ticks/2));
                var set1Time = KeyTime.FromTimeSpan(Context.Duration);

                // Linear keys move the host's scale from 1 to 0 and back to 1; with 400 ms, the
                // scale is 0.5 at 100 ms, 0 at 200 ms and 0.5 again at 300 ms.
                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new LinearDoubleKeyFrame { KeyTime = set0Time, Value = 1 });
                animation.KeyFrames.Add(new LinearDoubleKeyFrame { KeyTime = set05Time, Value = 0 });
                animation.KeyFrames.Add(new LinearDoubleKeyFrame { KeyTime = set1Time, Value = 1 });
                Storyboard.SetTarget(animation, Context.Host);
                // Horizontal animates the width scale and Vertical the height scale, so the
                // collapse happens along the chosen axis only.
                var propertyPath = new PropertyPath(Orientation == Orientation.Horizontal ? LayoutAnimationPanel.WidthScaleProperty : LayoutAnimationPanel.HeightScaleProperty);
                Storyboard.SetTargetProperty(animation, propertyPath);
                storyboard.Children.Add(animation);

                // Discrete keys hold each value until the next key time, so the old element keeps
                // full width weight until halfway and then drops to 0, exactly when the host's
                // scale reaches 0.
                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set0Time, Value = 1 });
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set05Time, Value = 0 });
                Storyboard.SetTarget(animation, Context.OldVisualElement);
                Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.WidthWeightProperty));
                storyboard.Children.Add(animation);

                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set0Time, Value = 1 });
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set05Time, Value = 0 });
                Storyboard.SetTarget(animation, Context.OldVisualElement);
                Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.HeightWeightProperty));
                storyboard.Children.Add(animation);

                // The old element's opacity snaps to 0 at the same instant, so it is never seen
                // half-faded.
                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set0Time, Value = 1 });
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set05Time, Value = 0 });
                Storyboard.SetTarget(animation, Context.OldVisualElement);
                Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
                storyboard.Children.Add(animation);

                // The new element mirrors the old one: it has zero weight and is hidden until
                // halfway, then jumps to 1 and is revealed as the host reopens.
                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set0Time, Value = 0 });
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set05Time, Value = 1 });
                Storyboard.SetTarget(animation, Context.CurrentVisualElement);
                Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.WidthWeightProperty));
                storyboard.Children.Add(animation);

                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set0Time, Value = 0 });
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set05Time, Value = 1 });
                Storyboard.SetTarget(animation, Context.CurrentVisualElement);
                Storyboard.SetTargetProperty(animation, new PropertyPath(LayoutAnimationPanel.HeightWeightProperty));
                storyboard.Children.Add(animation);

                animation = new DoubleAnimationUsingKeyFrames { Duration = Context.Duration };
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set0Time, Value = 0 });
                animation.KeyFrames.Add(new DiscreteDoubleKeyFrame { KeyTime = set05Time, Value = 1 });
                Storyboard.SetTarget(animation, Context.CurrentVisualElement);
                Storyboard.SetTargetProperty(animation, new PropertyPath(UIElement.OpacityProperty));
                storyboard.Children.Add(animation);

                completeHandler = StoryboardCompleted;
                storyboard.Completed += completeHandler;
                // With the default HoldEnd fill, the final animated values stay applied after
                // completion until the storyboard is removed.
                storyboard.Begin();
            }

            /// <summary>
            /// Forwards the storyboard's own completion into the transition's completion path.
            /// </summary>
            private void StoryboardCompleted(object sender, EventArgs e)
            {
                NotifyAnimationCompleted();
            }

            protected override void AnimationCompletedOverride()
            {
                storyboard.Completed -= completeHandler;
                // Removing the storyboard clears its animated values, so the host's scale and the
                // elements' weights and opacity fall back to their non-animated values.
                storyboard.Remove();
                // Dropping the reference leaves no animation state held by this transition.
                storyboard = null;
            }
        }
    }
}

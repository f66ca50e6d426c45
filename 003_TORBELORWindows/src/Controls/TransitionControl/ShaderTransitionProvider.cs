/*
 * Base for the providers whose transition is a pixel shader. Each transition sets a new effect
 * from CreateTransitionEffect on the host, hands it the old content's image, hides the old element
 * (the shader draws it) and animates the effect's Progress from 0 to 1 over the context's duration
 * with its easing. On completion the animation is removed and the host loses the effect.
 */
namespace TORBELOR.Windows.Controls.TransitionControl
{
    using System;
    using System.Windows;
    using System.Windows.Media.Animation;

    public abstract class ShaderTransitionProvider : TransitionProvider
    {
        public override Transition CreateTransition(TransitionContext context)
        {
            return new ShaderTransition(CreateTransitionEffect());
        }

        protected abstract TransitionEffect CreateTransitionEffect();

        private class ShaderTransition : Transition
        {
            private readonly TransitionEffect effect;
            private Storyboard storyboard;

            public ShaderTransition(TransitionEffect effect)
            {
                this.effect = effect;
            }

            protected override void StartAnimationOverride()
            {
                effect.OldImage = Context.OldVisualBrush;
                Context.OldVisualElement.Opacity = 0;
                Context.Host.Effect = effect;

                DoubleAnimation animation = new DoubleAnimation(0, 1, Context.Duration) { EasingFunction = Context.Easing };
                Storyboard.SetTarget(animation, effect);
                Storyboard.SetTargetProperty(animation, new PropertyPath(TransitionEffect.ProgressProperty));

                storyboard = new Storyboard();
                storyboard.Children.Add(animation);
                storyboard.Completed += OnStoryboardCompleted;
                storyboard.Begin();
            }

            private void OnStoryboardCompleted(object sender, EventArgs e)
            {
                NotifyAnimationCompleted();
            }

            protected override void AnimationCompletedOverride()
            {
                storyboard.Completed -= OnStoryboardCompleted;
                storyboard.Remove();
                storyboard = null;
                Context.Host.Effect = null;
            }
        }
    }
}

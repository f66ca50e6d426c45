/*
 * Base for transitions drawn by code. Each start builds a fresh storyboard that animates the
 * Progress dependency property from 0 to 1 over the context's duration. Every change to Progress
 * reaches the subclass through the abstract OnProgressChanged. The storyboard's Completed reports
 * the completion; then the storyboard is removed and the field is cleared, so each completion must
 * follow a start.
 */
using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.TransitionControl
{
    public abstract class ClrTransition
        : Transition
    {
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        /// <summary>
        /// The change callback casts the sender to ClrTransition, so any object that raises this
        /// change must be one.
        /// </summary>
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(Transition), new PropertyMetadata(default(double), OnProgressPropertyChange));

        private Storyboard storyboard = new Storyboard();
        private static void OnProgressPropertyChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ClrTransition)d).OnProgressChanged((double)e.OldValue, (double)e.NewValue);
        }
        protected abstract void OnProgressChanged(double oldProgress, double newProgress);

        protected override void StartAnimationOverride()
        {
            storyboard = new Storyboard();

            DoubleAnimation animation = new DoubleAnimation();
            animation.From = 0;
            animation.To = 1;
            animation.Duration = Context.Duration;

            storyboard.Children.Add(animation);

            Storyboard.SetTarget(animation, this);
            Storyboard.SetTargetProperty(animation, new PropertyPath(ProgressProperty));

            storyboard.Completed += OnStoryboardCompleted;
            storyboard.Begin();

            // Property callbacks fire only when the value changes. Progress may already be 0, so
            // when the animation starts at 0 it would not notify. This call lets the subclass draw
            // its starting state at once.
            OnProgressChanged(0, 0);
        }

        private void OnStoryboardCompleted(object sender, System.EventArgs e)
        {
            NotifyAnimationCompleted();
        }

        protected override void AnimationCompletedOverride()
        {
            storyboard.Completed -= OnStoryboardCompleted;
            // Remove stops the storyboard and drops its hold on Progress, which goes back to its
            // base value.
            storyboard.Remove();
            storyboard = null;
        }
    }
}

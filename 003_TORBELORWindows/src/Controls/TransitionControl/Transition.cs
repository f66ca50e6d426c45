/*
 * Base for one run of a content transition. The host sets Context and starts it; a subclass starts
 * its animation in StartAnimationOverride, calls NotifyAnimationCompleted when the animation ends
 * and cleans up in AnimationCompletedOverride, after which the host hears of the completion. It is
 * an Animatable, so a transition can animate its own properties with a storyboard.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls.TransitionControl
{
    public abstract class Transition : Animatable
    {
        private bool isRunning;

        public TransitionContext Context
        {
            get;
            internal set;
        }

        /// <summary>
        /// Raised once per start, after AnimationCompletedOverride has run.
        /// </summary>
        internal event EventHandler AnimationCompleted;

        internal void StartAnimation()
        {
            isRunning = true;
            StartAnimationOverride();
        }

        protected abstract void StartAnimationOverride();

        protected abstract void AnimationCompletedOverride();

        /// <summary>
        /// Ends the run; the host also calls it to cut a running transition short. Calls after the
        /// first one of a run do nothing.
        /// </summary>
        protected internal void NotifyAnimationCompleted()
        {
            if (!isRunning)
            {
                return;
            }

            isRunning = false;
            AnimationCompletedOverride();

            EventHandler handler = AnimationCompleted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected override Freezable CreateInstanceCore()
        {
            return (Freezable)Activator.CreateInstance(GetType());
        }
    }
}

/*
 * Holds the data for one content transition: the host element, the outgoing and incoming visuals
 * and content, a brush for the old visual, and the duration and easing to use. The setters are
 * internal, so only code in this assembly can fill them in.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace TORBELOR.Windows.Controls
{
    public class TransitionContext
    {
        public FrameworkElement Host
        {
            get;
            internal set;
        }

        public FrameworkElement OldVisualElement
        {
            get;
            internal set;
        }

        public FrameworkElement CurrentVisualElement
        {
            get;
            internal set;
        }

        public Brush OldVisualBrush
        {
            get;
            internal set;
        }

        public TimeSpan Duration
        {
            get;
            internal set;
        }

        public IEasingFunction Easing
        {
            get;
            internal set;
        }

        public object OldContent
        {
            get;
            internal set;
        }

        public object CurrentContent
        {
            get;
            internal set;
        }
    }
}

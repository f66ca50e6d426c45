/*
 * A content control that plays a transition whenever its content changes. Its template holds a
 * LayoutAnimationPanel with an image of the old content and a presenter of the current content. On
 * a change the control captures the old content into that image, builds the TransitionContext and
 * runs the transition that its Transition provider creates (a code-driven fade when none is set),
 * reporting the run through TriggeringTransition and TransitionStatusChanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using TORBELOR.Windows.Controls.TransitionControl;

namespace TORBELOR.Windows.Controls
{
    [TemplatePart(Name = "PART_Host", Type = typeof(LayoutAnimationPanel))]
    [TemplatePart(Name = "PART_OldContent", Type = typeof(Image))]
    [TemplatePart(Name = "PART_CurrentContent", Type = typeof(ContentPresenter))]
    public class RadTransitionControl : ContentControl
    {
        public static readonly DependencyProperty TransitionProperty =
            DependencyProperty.Register("Transition", typeof(TransitionProvider), typeof(RadTransitionControl), new PropertyMetadata(null));

        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register("Duration", typeof(TimeSpan), typeof(RadTransitionControl), new PropertyMetadata(TimeSpan.FromSeconds(0.5)));

        public static readonly DependencyProperty EasingProperty =
            DependencyProperty.Register("Easing", typeof(IEasingFunction), typeof(RadTransitionControl), new PropertyMetadata(null));

        /// <summary>
        /// Used when Transition is null; the base CreateTransition returns a FadeClrTransition.
        /// </summary>
        private static readonly TransitionProvider DefaultTransitionProvider = new DefaultProvider();

        private LayoutAnimationPanel host;
        private Image oldContentImage;
        private ContentPresenter currentContentPresenter;
        private Transition runningTransition;

        static RadTransitionControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(RadTransitionControl), new FrameworkPropertyMetadata(typeof(RadTransitionControl)));
        }

        /// <summary>
        /// Raised before a transition starts; setting Cancel shows the new content at once.
        /// </summary>
        public event EventHandler<TriggeringTransitionEventArgs> TriggeringTransition;

        public event EventHandler<TransitionStatusChangedEventArgs> TransitionStatusChanged;

        public TransitionProvider Transition
        {
            get { return (TransitionProvider)GetValue(TransitionProperty); }
            set { SetValue(TransitionProperty, value); }
        }

        public TimeSpan Duration
        {
            get { return (TimeSpan)GetValue(DurationProperty); }
            set { SetValue(DurationProperty, value); }
        }

        public IEasingFunction Easing
        {
            get { return (IEasingFunction)GetValue(EasingProperty); }
            set { SetValue(EasingProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            host = GetTemplateChild("PART_Host") as LayoutAnimationPanel;
            oldContentImage = GetTemplateChild("PART_OldContent") as Image;
            currentContentPresenter = GetTemplateChild("PART_CurrentContent") as ContentPresenter;
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            base.OnContentChanged(oldContent, newContent);

            if (runningTransition != null)
            {
                OnTransitionStatusChanged(TransitionStatusChangedEventArgs.Interrupted);
                runningTransition.NotifyAnimationCompleted();
            }

            if (host == null || oldContentImage == null || currentContentPresenter == null)
            {
                return;
            }

            TriggeringTransitionEventArgs triggering = new TriggeringTransitionEventArgs();
            EventHandler<TriggeringTransitionEventArgs> handler = TriggeringTransition;
            if (handler != null)
            {
                handler(this, triggering);
            }

            if (triggering.Cancel)
            {
                return;
            }

            // The presenter still shows the old content: it changes its visuals at its next measure.
            BitmapSource snapshot = Capture(currentContentPresenter);
            if (snapshot == null)
            {
                return;
            }

            oldContentImage.Source = snapshot;
            LayoutAnimationPanel.SetWidthWeight(oldContentImage, 1);
            LayoutAnimationPanel.SetHeightWeight(oldContentImage, 1);

            TransitionContext context = new TransitionContext
            {
                Host = host,
                OldVisualElement = oldContentImage,
                CurrentVisualElement = currentContentPresenter,
                OldVisualBrush = new ImageBrush(snapshot),
                Duration = Duration,
                Easing = Easing,
                OldContent = oldContent,
                CurrentContent = newContent
            };

            Transition transition = (Transition ?? DefaultTransitionProvider).CreateTransition(context);
            transition.Context = context;
            transition.AnimationCompleted += OnTransitionCompleted;
            runningTransition = transition;

            OnTransitionStatusChanged(TransitionStatusChangedEventArgs.Started);
            transition.StartAnimation();
        }

        /// <summary>
        /// Returns null when the element has no size yet, so there is nothing to move away from.
        /// </summary>
        private static BitmapSource Capture(FrameworkElement element)
        {
            int width = (int)Math.Ceiling(element.ActualWidth);
            int height = (int)Math.Ceiling(element.ActualHeight);
            if (width == 0 || height == 0)
            {
                return null;
            }

            RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(element);
            bitmap.Freeze();
            return bitmap;
        }

        /// <summary>
        /// Undoes what the run left behind: the old image goes and takes no more room, and both
        /// elements get their own opacity back.
        /// </summary>
        private void OnTransitionCompleted(object sender, EventArgs e)
        {
            Transition transition = (Transition)sender;
            transition.AnimationCompleted -= OnTransitionCompleted;
            runningTransition = null;

            Image image = (Image)transition.Context.OldVisualElement;
            image.Source = null;
            LayoutAnimationPanel.SetWidthWeight(image, 0);
            LayoutAnimationPanel.SetHeightWeight(image, 0);
            image.ClearValue(OpacityProperty);
            transition.Context.CurrentVisualElement.ClearValue(OpacityProperty);

            OnTransitionStatusChanged(TransitionStatusChangedEventArgs.Completed);
        }

        private void OnTransitionStatusChanged(TransitionStatusChangedEventArgs args)
        {
            EventHandler<TransitionStatusChangedEventArgs> handler = TransitionStatusChanged;
            if (handler != null)
            {
                handler(this, args);
            }
        }

        private sealed class DefaultProvider : TransitionProvider
        {
        }
    }
}

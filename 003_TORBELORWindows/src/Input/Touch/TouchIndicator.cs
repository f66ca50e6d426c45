namespace TORBELOR.Windows.Input.Touch
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Documents;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using DragDrop;
    using Shapes;

    /// <summary>
    /// Represents indicator for touch.
    /// </summary>
    [TemplatePart(Name = InnerArcPart, Type = typeof(Arc))]
    [TemplatePart(Name = OuterArcPart, Type = typeof(Arc))]
    public class TouchIndicator : Control
    {
        /// <summary>
        /// Play animation delay in milliseconds.
        /// </summary>
        private const int PlayAnimationDelay = 200;

        /// <summary>
        /// Inner arc animation duration in milliseconds.
        /// </summary>
        private const int InnerAnimationDuration = 200;

        /// <summary>
        /// Outer arc animation duration in milliseconds.
        /// </summary>
        private const int OuterAnimationDuration = 300;

        /// <summary>
        /// Interval in milliseconds to show tap and move indicator.
        /// </summary>
        private const int TapAndMoveWaitInterval = 600;

        /// <summary>
        /// Interval in milliseconds to show tap and hold indicator.
        /// </summary>
        private const int TapAndHoldWaitInterval = 1500;

        /// <summary>
        /// Name of the inner arc part.
        /// </summary>
        private const string InnerArcPart = "PART_InnerArc";

        /// <summary>
        /// Name of the outer arc part.
        /// </summary>
        private const string OuterArcPart = "PART_OuterArc";

        /// <summary>
        /// Inner arc size.
        /// </summary>
        private const int InnerArcSize = 74;

        /// <summary>
        /// Outer arc size.
        /// </summary>
        private const int OuterArcSize = 100;

        /// <summary>
        /// Inner arc margin.
        /// </summary>
        private const int InnerArcMargin = 23;

        /// <summary>
        /// Outer arc margin.
        /// </summary>
        private const int OuterArcMargin = 10;

        /// <summary>
        /// Timer to play tap and move animation.
        /// </summary>
        private readonly DispatcherTimer playTapAndMoveAnimationTimer;

        /// <summary>
        /// Timer to play tap and hold animation.
        /// </summary>
        private readonly DispatcherTimer playTapAndHoldAnimationTimer;

        /// <summary>
        /// <see cref="Popup"/> to display <see cref="TouchIndicator"/>
        /// </summary>
        private readonly Popup popup;

        /// <summary>
        /// Storyboard for inner arc animation.
        /// </summary>
        private Storyboard innerArcStoryboard;

        /// <summary>
        /// Storyboard for outer arc animation.
        /// </summary>
        private Storyboard outerArcStoryboard;

        /// <summary>
        /// <see cref="Arc"/> for inner circle.
        /// </summary>
        private Arc innerArc;

        /// <summary>
        /// <see cref="Arc"/> for outer circle.
        /// </summary>
        private Arc outerArc;

        /// <summary>
        /// Control template for this control is applied or not.
        /// </summary>
        private bool hasAppliedTemplate;

        private TouchIndicatorState currentState;

        private bool canBeTapAndHold;

        private bool canBeTapAndMove;

        private DateTime startDateTime;

        private AdornerLayer adornerLayer;

        private DragHelper.UIElementAdorner adorner;

        /// <summary>
        /// Initializes static members of the <see cref="TouchIndicator"/> class.
        /// </summary>
        static TouchIndicator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                                                typeof(TouchIndicator),
                                                new FrameworkPropertyMetadata(typeof(TouchIndicator)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TouchIndicator"/> class.
        /// </summary>
        public TouchIndicator()
        {
            popup = new Popup();
            Focusable = false;
            popup.Child = this;
            hasAppliedTemplate = false;
            playTapAndMoveAnimationTimer = new DispatcherTimer();
            playTapAndMoveAnimationTimer.Tick += (s, e) =>
            {
                playTapAndMoveAnimationTimer.Stop();
                if (!hasAppliedTemplate)
                {
                    return;
                }
                
                innerArcStoryboard.Begin();
            };
            playTapAndHoldAnimationTimer = new DispatcherTimer();
            playTapAndHoldAnimationTimer.Tick += (s, e) =>
            {
                playTapAndHoldAnimationTimer.Stop();
                if (!hasAppliedTemplate)
                {
                    return;
                }
                
                outerArcStoryboard.Begin();
            };
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Controls.StyleManager.SetDefaultStyleKey(this, typeof(TouchIndicator));
        }

        /// <summary>
        /// Gets the current state <see cref="TouchIndicator"/> for testing.
        /// </summary>
        /// <value>
        /// The current state.
        /// </value>
        internal TouchIndicatorState CurrentState
        {
            get
            {
                return currentState;
            }
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            innerArc = GetTemplateChildOfType<Arc>(InnerArcPart);
            outerArc = GetTemplateChildOfType<Arc>(OuterArcPart);
            SetMetrics();
            InitializeStoryboards();
            hasAppliedTemplate = true;
        }

        /// <summary>
        /// Shows touch indicator with specified <paramref name="owner"/> and <paramref name="position"/>.
        /// </summary>
        /// <param name="owner"><see cref="UIElement"/> owner.</param>
        /// <param name="position"><see cref="Point"/> position in <paramref name="owner"/> coordinates.</param>
        internal void Show(UIElement owner, Point position)
        {
            currentState = TouchIndicatorState.Undefined;
            const double Delta = 60;
            if (DragDropManager.IsFullTrust)
            {
                position = owner.PointToScreen(position);
                popup.AllowsTransparency = true;
                popup.Placement = PlacementMode.Absolute;
                popup.HorizontalOffset = position.X - Delta;
                popup.VerticalOffset = position.Y - Delta;
                popup.IsOpen = true;
            }
            else
            {
                UIElement rootVisual = DragOperation.GetRootVisual(owner) as UIElement;
                if (rootVisual == null)
                {
                    throw new ArgumentException("owner should have UIElement as parent in the visual tree.");
                }
                
                adornerLayer = AdornerLayer.GetAdornerLayer(rootVisual);
                if (adornerLayer != null)
                {
                    if (adorner == null)
                    {
                        adorner = new DragHelper.UIElementAdorner(this, owner);
                    }
                    
                    adorner.LeftOffset = position.X - Delta;
                    adorner.TopOffset = position.Y - Delta;
                    adornerLayer.Add(adorner);
                }
            }

            startDateTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Hides touch indicator.
        /// </summary>
        internal void Hide()
        {
            if (popup.IsOpen || adornerLayer != null)
            {
                var interval = (DateTime.UtcNow - startDateTime).TotalMilliseconds;
                if (canBeTapAndHold && interval > TapAndHoldWaitInterval)
                {
                    currentState = TouchIndicatorState.TapAndHold;
                }
                else if (canBeTapAndMove && interval > TapAndMoveWaitInterval)
                {
                    currentState = TouchIndicatorState.TapAndMove;
                }
                else
                {
                    currentState = TouchIndicatorState.Undefined;
                }

                canBeTapAndHold = false;
                canBeTapAndMove = false;
                popup.IsOpen = false;
                if (adornerLayer != null && adorner != null)
                {
                    adornerLayer.Remove(adorner);
                }

                adornerLayer = null;
            }

            StopTapAndMoveAnimation();
            StopTapAndHoldAnimation();
        }

        /// <summary>
        /// Starts tap and move animation, if time interval allows.
        /// </summary>
        internal void ShowTabAndMoveIndicator()
        {
            TimeSpan interval = DateTime.UtcNow - startDateTime;
            int delay = PlayAnimationDelay * 2 - (int)interval.TotalMilliseconds; // ~400 ms
            if (delay >= 0)
            {
                PlayTapAndMoveAnimation(delay);
                canBeTapAndMove = true;
            }
        }

        /// <summary>
        /// Starts tap and hold animation, if time interval allows.
        /// </summary>
        internal void ShowTabAndHoldIndicator()
        {
            TimeSpan interval = DateTime.UtcNow - startDateTime;
            int delay = PlayAnimationDelay * 6 - (int)interval.TotalMilliseconds; // ~1200 ms
            if (delay >= 0)
            {
                PlayTapAndHoldAnimation(delay);
                canBeTapAndHold = true;
            }
        }

        /// <summary>
        /// Initializes storyboards for tap and hold and tap and move animations.
        /// </summary>
        private void InitializeStoryboards()
        {
            innerArcStoryboard = new Storyboard();
            DoubleAnimationUsingKeyFrames innerAnimation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTargetProperty(innerAnimation, new PropertyPath(Arc.EndAngleProperty));
            Storyboard.SetTarget(innerAnimation, innerArc);
            EasingDoubleKeyFrame innerEasing = new EasingDoubleKeyFrame();
            innerEasing.Value = 360;
            innerEasing.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(InnerAnimationDuration));
            innerEasing.EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseIn };
            innerAnimation.KeyFrames.Add(innerEasing);
            innerArcStoryboard.Children.Add(innerAnimation);
            outerArcStoryboard = new Storyboard();
            DoubleAnimationUsingKeyFrames outerAnimation = new DoubleAnimationUsingKeyFrames();
            Storyboard.SetTargetProperty(outerAnimation, new PropertyPath(Arc.EndAngleProperty));
            Storyboard.SetTarget(outerAnimation, outerArc);
            EasingDoubleKeyFrame outerEasing = new EasingDoubleKeyFrame();
            outerEasing.Value = 360;
            outerEasing.KeyTime = KeyTime.FromTimeSpan(TimeSpan.FromMilliseconds(OuterAnimationDuration));
            outerEasing.EasingFunction = new ExponentialEase { EasingMode = EasingMode.EaseIn };
            outerAnimation.KeyFrames.Add(outerEasing);
            outerArcStoryboard.Children.Add(outerAnimation);
        }

        private T GetTemplateChildOfType<T>(string name) where T : DependencyObject
        {
            T child = (T)GetTemplateChild(name);
            if (child == null)
            {
                throw new NotSupportedException();
            }

            return child;
        }

        private void StopTapAndMoveAnimation()
        {
            if (!hasAppliedTemplate)
            {
                return;
            }
            
            playTapAndMoveAnimationTimer.Stop();
            innerArcStoryboard.Remove();
        }

        private void StopTapAndHoldAnimation()
        {
            if (!hasAppliedTemplate)
            {
                return;
            }
            
            playTapAndHoldAnimationTimer.Stop();
            outerArcStoryboard.Remove();
        }

        private void SetMetrics()
        {
            innerArc.Width = innerArc.Height = InnerArcSize;
            outerArc.Width = outerArc.Height = OuterArcSize;
            innerArc.Margin = new Thickness(InnerArcMargin);
            outerArc.Margin = new Thickness(OuterArcMargin);
            innerArc.Diameter = InnerArcSize;
            outerArc.Diameter = OuterArcSize;
        }

        private void PlayTapAndMoveAnimation(int delay)
        {
            playTapAndMoveAnimationTimer.Interval = TimeSpan.FromMilliseconds(delay);
            playTapAndMoveAnimationTimer.Start();
        }

        private void PlayTapAndHoldAnimation(int delay)
        {
            playTapAndHoldAnimationTimer.Interval = TimeSpan.FromMilliseconds(delay);
            playTapAndHoldAnimationTimer.Start();
        }
    }
}

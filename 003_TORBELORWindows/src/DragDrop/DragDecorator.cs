/*
 * A templated content control that is the visual following the pointer during a drag and shows
 * which drop operation the Effects flags allow. The allowed effect is turned into a named visual
 * state of the control's template. That state is set without animation when the template is
 * applied and again on Loaded, and with transitions whenever Effects changes. Content that
 * implements IEffectsPresenter is also handed the current Effects, so a custom drag visual can
 * draw its own indicator. The transform and point properties are only stored here and are not read
 * by this class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.DragDrop
{
    public class DragDecorator : ContentControl
    {
        #region DependencyProperties

        public static readonly DependencyProperty ReverseZoomTransformProperty = DependencyProperty.Register("ReverseZoomTransform",
                                                                                                            typeof (Transform),
                                                                                                            typeof (DragDecorator),
                                                                                                            new PropertyMetadata(null));

        public static readonly DependencyProperty RelativeStartPointProperty = DependencyProperty.Register("RelativeStartPoint",
                                                                                                           typeof(Point),
                                                                                                           typeof(DragDecorator),
                                                                                                           new PropertyMetadata(null));

        public static readonly DependencyProperty DragVisualOffsetProperty = DependencyProperty.Register("DragVisualOffset",
                                                                                                         typeof(Point),
                                                                                                         typeof(DragDecorator),
                                                                                                         null);

        /// <summary>
        /// The default allows every effect except None, and it selects the Link state because Link
        /// takes priority over the other bits; each change re-runs the state update with
        /// transitions.
        /// </summary>
        public static readonly DependencyProperty EffectsProperty = DependencyProperty.Register("Effects",
                                                                                                typeof (DragDropEffects),
                                                                                                typeof (DragDecorator),
                                                                                                new PropertyMetadata(DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll,
                                                                                                                     OnEffectsPropertyChanged));

        /// <summary>
        /// When false, the template goes to its Hidden state; changing this property does not
        /// refresh the state by itself, so it only shows at the next template apply, Loaded or
        /// Effects change.
        /// </summary>
        public static readonly DependencyProperty UseDefaultCursorsProperty = DependencyProperty.Register("UseDefaultCursors", typeof(bool), typeof(DragDecorator), new PropertyMetadata(true));

        #endregion

        #region PropertyChangedCallBacks

        /// <summary>
        /// The metadata is registered on DragDecorator, so d is always a DragDecorator here.
        /// </summary>
        private static void OnEffectsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DragDecorator).OnEffectsPropertyChanged();
        }

        #endregion

        #region EventHandlers

        private void OnDragDecoratorLoaded(object sender, RoutedEventArgs e)
        {
            UpdateVisualStates(false);
        }

        #endregion

        #region ctor

        static DragDecorator()
        {
            // Makes the default style lookup find a style keyed by this type, which is where the
            // template with the visual states comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragDecorator), new FrameworkPropertyMetadata(typeof(DragDecorator)));
        }

        public DragDecorator()
        {
            // Loaded fires each time the control enters the tree, so the state is re-applied
            // without transitions every time the cue is shown.
            Loaded += OnDragDecoratorLoaded;
        }
        #endregion

        #region public properties
        public Transform ReverseZoomTransform
        {
            get { return (Transform) GetValue(ReverseZoomTransformProperty); }
            set { SetValue(ReverseZoomTransformProperty, value); }
        }

        public Point DragVisualOffset
        {
            get { return (Point)GetValue(DragVisualOffsetProperty); }
            set { SetValue(DragVisualOffsetProperty, value); }
        }

        public Point RelativeStartPoint
        {
            get { return (Point)GetValue(RelativeStartPointProperty); }
            set { SetValue(RelativeStartPointProperty, value); }
        }

        public DragDropEffects Effects
        {
            get { return (DragDropEffects) GetValue(EffectsProperty); }
            set { SetValue(EffectsProperty, value); }
        }

        public bool UseDefaultCursors
        {
            get { return (bool) GetValue(UseDefaultCursorsProperty); }
            set { SetValue(UseDefaultCursorsProperty, value); }
        }
        #endregion

        #region public methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The visual states live in the template, so a newly applied template is put straight
            // into the current state without transitions.
            UpdateVisualStates(false);
        }
        #endregion

        #region private methods (called by property changed)

        private void OnEffectsPropertyChanged()
        {
            UpdateVisualStates(true);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Picks one state by priority: Link, then Move, then Copy, then None only when no flag is
        /// set, then Scroll. For example, Copy | Move | Link | Scroll gives Link, Copy | Move gives
        /// Move, and Scroll alone gives Scroll. The state names are the enum member names, so the
        /// template must define states with exactly those names.
        /// </summary>
        private void UpdateVisualStates(bool useTransitions)
        {
            // Hidden overrides every effect, whatever Effects holds.
            if (!UseDefaultCursors)
            {
                VisualStateManager.GoToState(this, "Hidden", useTransitions);
            }
            else if ((Effects & DragDropEffects.Link) == DragDropEffects.Link)
            {
                VisualStateManager.GoToState(this, DragDropEffects.Link.ToString(), useTransitions);
            }
            else if ((Effects & DragDropEffects.Move) == DragDropEffects.Move)
            {
                VisualStateManager.GoToState(this, DragDropEffects.Move.ToString(), useTransitions);
            }
            else if ((Effects & DragDropEffects.Copy) == DragDropEffects.Copy)
            {
                VisualStateManager.GoToState(this, DragDropEffects.Copy.ToString(), useTransitions);
            }
            else if (Effects == DragDropEffects.None)
            {
                VisualStateManager.GoToState(this, DragDropEffects.None.ToString(), useTransitions);
            }
            else if ((Effects & DragDropEffects.Scroll) == DragDropEffects.Scroll)
            {
                VisualStateManager.GoToState(this, DragDropEffects.Scroll.ToString(), useTransitions);
            }

            // Runs in the Hidden case too, so custom content still receives the effects when the
            // default cursors are off.
            var effectsPresenter = Content as IEffectsPresenter;
            if (effectsPresenter != null)
            {
                effectsPresenter.Effects = Effects;
            }
        }
        #endregion

        #region Initialization
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(DragDecorator));
        }
        #endregion
    }
}

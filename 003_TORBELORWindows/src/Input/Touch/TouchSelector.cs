namespace TORBELOR.Windows.Input.Touch
{
    using System;
    using System.Windows;
    using TouchableElements;
    
    /// <summary>
    /// Represents selector for touch.
    /// </summary>
    [TemplateVisualState(Name = NormalState, GroupName = "Common")]
    [TemplateVisualState(Name = HiddenState, GroupName = "Common")]
    [TemplateVisualState(Name = CenterState, GroupName = "Common")]
    public class TouchSelector : System.Windows.Controls.Control
    {
        /// <summary>
        /// Normal state visual name.
        /// </summary>
        private const string NormalState = "Normal";

        /// <summary>
        /// Hidden state visual name.
        /// </summary>
        private const string HiddenState = "Hidden";

        /// <summary>
        /// Center state visual name.
        /// </summary>
        private const string CenterState = "Center";

        /// <summary>
        /// Initializes static members of the <see cref="TouchSelector"/> class.
        /// </summary>
        static TouchSelector()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(TouchSelector), new FrameworkPropertyMetadata(typeof(TouchSelector)));
        }

        private TouchSelectorState currentState;

        /// <summary>
        /// Initializes a new instance of the <see cref="TouchSelector"/> class.
        /// </summary>
        internal TouchSelector()
        {
            Focusable = false;
            SetState(TouchSelectorState.Hidden);
        }

        /// <summary>
        /// Gets current state of the selector.
        /// </summary>
        /// <value>
        /// Current touch selector state.
        /// </value>
        internal TouchSelectorState State
        {
            get
            {
                return currentState;
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.FrameworkElement.Initialized"/> event. This method is invoked whenever <see cref="P:System.Windows.FrameworkElement.IsInitialized"/> is set to true internally.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            Controls.StyleManager.SetDefaultStyleKey(this, typeof(TouchSelector));
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            SetState(currentState);
        }

        /// <summary>
        /// Sets the state of the <see cref="TouchSelector"/>.
        /// </summary>
        /// <param name="state"><see cref="TouchSelectorState"/> for <see cref="TouchSelector"/>.</param>
        internal void SetState(TouchSelectorState state)
        {
            currentState = state;
            switch (currentState)
            {
                case TouchSelectorState.Normal:
                    GoToState(NormalState);
                    break;
                case TouchSelectorState.Center:
                    GoToState(CenterState);
                    break;
                default:
                    GoToState(HiddenState);
                    return;
            }
        }

        /// <summary>
        /// Sets the position of the <see cref="TouchSelector"/> on the canvas.
        /// </summary>
        /// <param name="position"><see cref="Point"/> in canvas coordinates to place <see cref="TouchSelector"/>.</param>
        internal void SetPosition(Point position)
        {
            System.Windows.Controls.Canvas.SetLeft(this, position.X);
            System.Windows.Controls.Canvas.SetTop(this, position.Y);
        }

        /// <summary>
        /// Hides the <see cref="TouchSelector"/>.
        /// </summary>
        internal void Hide()
        {
            SetState(TouchSelectorState.Hidden);
        }

        /// <summary>
        /// Goes to state.
        /// </summary>
        /// <param name="state">The state.</param>
        private void GoToState(string state)
        {
            VisualStateManager.GoToState(this, state, true);
        }
    }
}

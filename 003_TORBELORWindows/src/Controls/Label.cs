/*
 * A Label that switches its template between the "Normal" and "Disabled" visual states to follow
 * IsEnabled. The state is set when the template is applied and again on each IsEnabled change,
 * always without transitions. If the template defines neither state, nothing changes.
 */
namespace TORBELOR.Windows.Controls
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public class Label : System.Windows.Controls.Label
    {
        static Label()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Label), new FrameworkPropertyMetadata(typeof(Label)));
        }

        public Label()
        {
            // The handler is attached in the constructor, so enable changes are tracked for the
            // whole lifetime of the control.
            IsEnabledChanged += OnIsEnabledChangedHandler;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // This sets the initial state at once, because an IsEnabled change that happened
            // before the template existed had no states to go to.
            ChangeVisualState(false);
        }

        /// <summary>
        /// Tries the names in order and stops at the first state the template accepts, which lets
        /// callers pass fallback names.
        /// </summary>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
            foreach (string visual in stateNames)
            {
                if (VisualStateManager.GoToState(this, visual, useTransitions))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can map more conditions to states, with or without fallbacks.
        /// </summary>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            if (IsEnabled)
            {
                GoToState(useTransitions, "Normal");
            }
            else
            {
                GoToState(useTransitions, "Disabled");
            }
        }

        private void OnIsEnabledChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeVisualState(false);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            StyleManager.SetDefaultStyleKey(this, typeof(Label));
        }
    }
}

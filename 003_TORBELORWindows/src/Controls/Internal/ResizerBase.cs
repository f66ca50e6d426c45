/*
 * Keeps a templated control's visual states in step with its enabled, mouse-over and
 * keyboard-focus status. Template application, mouse enter and leave, focus changes and IsEnabled
 * changes all call ChangeVisualState. Each call picks one state in CommonStates and one in
 * FocusStates. GoToState tries candidate names in order, so a template without a given state falls
 * back to the next name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Internal
{
    [TemplateVisualState(Name = "Normal", GroupName = "CommonStates")]
    [TemplateVisualState(Name = "MouseOver", GroupName = "CommonStates")]

    [TemplateVisualState(Name = "Focused", GroupName = "FocusStates")]
    [TemplateVisualState(Name = "Unfocused", GroupName = "FocusStates")]

    [TemplateVisualState(Name = "Disabled", GroupName = "CommonStates")]
    public class ResizerBase : Control
    {
        /// <summary>
        /// Internal constructor: only types in this assembly can derive from this public class.
        /// </summary>
        internal ResizerBase()
        {
            IsEnabledChanged += OnIsEnabledChanged;
        }

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code
        /// or internal processes (such as a rebuilding layout pass) call
        /// <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is
        /// called just before a UI element displays in an application. For more information,
        /// see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // No transitions here, so the first state after templating is applied at once rather
            // than animated.
            ChangeVisualState(false);
        }

        internal void ChangeVisualState(bool useTransitions)
        {
            // Disabled takes priority over MouseOver, and each of these branches lists Normal as
            // the fallback when the template lacks the first state.
            if (!IsEnabled)
            {
                GoToState(useTransitions, "Disabled", "Normal");
            }
            else if (IsMouseOver)
            {
                GoToState(useTransitions, "MouseOver", "Normal");
            }
            else
            {
                GoToState(useTransitions, "Normal");
            }

            // Focused requires both keyboard focus inside the control and IsEnabled, so a disabled
            // control that still holds focus shows Unfocused.
            if (FocusManagerHelper.IsKeyboardFocusWithin(this) && IsEnabled)
            {
                GoToState(useTransitions, "Focused");
            }
            else
            {
                GoToState(useTransitions, "Unfocused");
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            ChangeVisualState(true);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ChangeVisualState(true);
        }

        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            ChangeVisualState(true);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            ChangeVisualState(true);
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ChangeVisualState(true);
        }

        private void GoToState(bool useTransitions, params string[] stateNames)
        {
            if (stateNames != null)
            {
                foreach (var name in stateNames)
                {
                    // VisualStateManager returns false when the template has no state with this
                    // name, so the loop moves to the next candidate; if none match, the current
                    // state is left unchanged.
                    if (VisualStateManager.GoToState(this, name, useTransitions)) // Stops at first success
                    {
                        return;
                    }
                }
            }
        }
        
    }
}

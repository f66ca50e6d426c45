/*
 * Container for one list entry that drives its template's visual states. When enabled, the hover,
 * selection and focus groups are each set independently; a disabled item only goes to Disabled. A
 * change in selection is copied to IsHighlighted before base handling, and mouse enter and leave
 * re-evaluate all states.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]
    [TemplateVisualState(GroupName = "FocusStates", Name = "Focused")]
    [TemplateVisualState(GroupName = "FocusStates", Name = "Unfocused")]
    public class RadListBoxItem : Primitives.ListItem
    {
        static RadListBoxItem()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(RadListBoxItem),
                new FrameworkPropertyMetadata(typeof(RadListBoxItem)));
        }

        public RadListBoxItem()
        {
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            StyleManager.SetDefaultStyleKey(this, typeof(RadListBoxItem));
        }

        protected override void OnIsSelectedChanged()
        {
            // Set before the base call, so anything the base triggers already sees IsHighlighted
            // matching IsSelected.
            this.IsHighlighted = this.IsSelected;
            base.OnIsSelectedChanged();
        }

        protected override void ChangeVisualState(bool useTransitions)
        {
            if (IsEnabled)
            {
                if (IsMouseOver)
                {
                    GoToState(useTransitions, "MouseOver");
                }
                else
                {
                    GoToState(useTransitions, "Normal");
                }

                if (IsSelected)
                {
                    GoToState(useTransitions, "Selected");
                }
                else
                {
                    GoToState(useTransitions, "Unselected");
                }

                UIElement focusedElement = FocusManagerHelper.GetFocusedElement(this) as UIElement;
                // Counts as focused when focus is on the item or on any element inside it, such as
                // a text box in its template.
                if (focusedElement != null && (focusedElement == this || IsAncestorOf(focusedElement)))
                {
                    GoToState(useTransitions, "Focused");
                }
                else
                {
                    GoToState(useTransitions, "Unfocused");
                }
            }
            else
            {
                // Only the CommonStates group changes here; the selection and focus groups keep
                // whatever state they were last in.
                GoToState(useTransitions, "Disabled");
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Passes false, so hover states switch instantly without transitions.
            ChangeVisualState(false);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            ChangeVisualState(false);
        }
    }
}

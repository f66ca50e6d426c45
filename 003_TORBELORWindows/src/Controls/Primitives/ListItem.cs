/*
 * Draws a list entry whose IsSelected and IsHighlighted dependency properties, enabled state,
 * mouse hover and focus all feed one ChangeVisualState pass over the template's visual states.
 * Mouse presses become selection requests: the owning control sets SelectionHelper, and the item
 * calls UpdateSelectionOnUserInteraction with the pressed button, then raises
 * SelectionChangedWithClickEvent. Changes to IsSelected made in code go to the same helper through
 * UpdateSelection, except while an active InternalScope is set. A left click is split across press
 * and release using two fields, so a release counts only if this item also saw the press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Primitives
{
    [TemplateVisualState(GroupName = "CommonStates", Name = "Normal")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "MouseOver")]
    [TemplateVisualState(GroupName = "CommonStates", Name = "Disabled")]

    [TemplateVisualState(GroupName = "SelectionStates", Name = "Unselected")]
    [TemplateVisualState(GroupName = "SelectionStates", Name = "Selected")]

    [TemplateVisualState(GroupName = "FocusStates", Name = "Focused")]
    [TemplateVisualState(GroupName = "FocusStates", Name = "Unfocused")]
    public class ListItem : ContentControl, ISelectorItem
    {
        #region Dependency Properties

        /// <summary>
        /// Changes go through OnIsSelectedChanged, which both reports to the SelectionHelper and
        /// refreshes the visual state.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(ListItem), new PropertyMetadata(OnIsSelectedChanged));

        /// <summary>
        /// Has no selection effect here; a change only re-runs ChangeVisualState.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(ListItem), new PropertyMetadata(OnIsHighlightedChanged));

        #endregion

        // This variable is used to handle correctly IsSelected property behavior in ToggleSelection scenario
        private bool justSelected = false;
        /// <summary>
        /// Set by a left press on this item and cleared by the matching release; justSelected
        /// records whether the press found the item unselected, so the release knows whether the
        /// selection was already updated.
        /// </summary>
        private bool isMouseLeftButtonDownOccured;

        /// <summary>
        /// Gets or sets the internal scope.
        /// </summary>
        /// <value>The internal scope.</value>
        internal InternalScope InternalScope { get; set; }

        /// <summary>
        /// Gets or sets the selection helper.
        /// It is set from the owning control.
        /// </summary>
        internal SelectionHelper SelectionHelper
        {
            // The internal property stores nothing itself; it forwards to the explicit
            // ISelectorItem implementation, so code in this class and callers through the
            // interface share one value.
            get { return ((ISelectorItem)this).SelectionHelper; }
            set { ((ISelectorItem)this).SelectionHelper = value; }
        }

        SelectionHelper ISelectorItem.SelectionHelper
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the parent selector control.
        /// </summary>
        /// <value>The parent selector.</value>
        public ListControl ParentSelector { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is highlighted.
        /// </summary>
        /// <value><c>true</c> if this instance is highlighted; otherwise, <c>false</c>.</value>
        public bool IsHighlighted
        {
            get { return (bool)this.GetValue(IsHighlightedProperty); }
            set { this.SetValue(IsHighlightedProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return (bool)this.GetValue(IsSelectedProperty); }
            set { this.SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Called when the template's tree is generated.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Applies the current states without transitions, because the template parts have only
            // just been created.
            this.ChangeVisualState(false);
        }

        /// <summary>
        /// Called before the GotFocus event fires.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);

            // Gaining or losing focus re-evaluates all visual states with transitions.
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Called before the LostFocus event fires.
        /// </summary>
        /// <param name="e">The <see cref="T:System.Windows.RoutedEventArgs"/> that contains the event data.</param>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);

            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Occurs when the left button is pressed
        /// </summary>
        /// <param name="e">Event data that describes the conditions under which the event occurred.</param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // Runs the press half of the click logic; marking the event handled afterwards stops
            // it bubbling to normal handlers on ancestors such as the owning list.
            this.OnMouseLeftButtonDown();

            e.Handled = true;

            // Focus is taken after the selection has been updated, and only when no child of this
            // item already holds it.
            this.TryFocus();
        }

        /// <summary>
        /// Occurs when the left button is released
        /// </summary>
        /// <param name="e">Event data that describes the conditions under which the event occurred.</param>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);

            // Completes a click only if this item also saw the press; see the internal overload.
            this.OnMouseLeftButtonUp();
        }

        /// <summary>
        /// Handles right-button mouse down on the items.
        /// </summary>
        /// <param name="e">Event data that describes the conditions under which the event occurred.</param>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonDown(e);

            // Without a helper the press is still handled and focus is still taken, but selection
            // and the click event are skipped.
            if (this.SelectionHelper != null)
            {
                this.SelectionHelper.UpdateSelectionOnUserInteraction(this, SelectionMouseState.Right);

                // Raised whenever a helper exists, whether or not the selection behavior changed
                // anything.
                RadRoutedEventArgs args = new RadRoutedEventArgs(RadListBox.SelectionChangedWithClickEvent);
                RaiseEvent(args);
            }

            e.Handled = true;

            this.TryFocus();
        }

        /// <summary>
        /// Occurs when the mouse enters the boundaries of the control.
        /// </summary>
        /// <param name="e">Event data that describes the conditions under which the event occurred.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Occurs when the mouse leaves the boundaries of the control.
        /// </summary>
        /// <param name="e">Event data that describes the conditions under which the event occurred.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Changes the visual state.
        /// </summary>
        /// <param name="useTransitions">if set to <c>true</c> [use transitions].</param>
        protected virtual void ChangeVisualState(bool useTransitions)
        {
            // Enabled items go to MouseOver or Normal in the common group, then to Selected or
            // Unselected; disabled items go only to Disabled, leaving the selection group as it
            // was.
            if (this.IsEnabled)
            {
                this.GoToState(useTransitions, this.IsMouseOver ? "MouseOver" : "Normal");

                if (this.IsSelected)
                {
                    this.GoToState(useTransitions, "Selected");
                }
                else
                {
                    this.GoToState(useTransitions, "Unselected");
                }
            }
            else
            {
                this.GoToState(useTransitions, "Disabled");
            }
        }

        /// <summary>
        /// Goes to state.
        /// </summary>
        /// <param name="useTransitions">if set to <c>true</c> [use transitions].</param>
        /// <param name="stateNames">The names of the states to try in order.</param>
        protected void GoToState(bool useTransitions, params string[] stateNames)
        {
            // Tries each name in order and stops at the first one the template defines; if none is
            // found, nothing changes.
            foreach (string stateName in stateNames)
            {
                if (VisualStateManager.GoToState(this, stateName, useTransitions))
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Handles the IsSelected property change for an item.
        /// </summary>
        protected virtual void OnIsSelectedChanged()
        {
            if (this.SelectionHelper != null)
            {
                // While an active InternalScope is set, the change is applied visually only, so
                // selection updates made under that scope are not fed back into UpdateSelection.
                if (this.InternalScope == null || !this.InternalScope.IsActive)
                {
                    this.SelectionHelper.UpdateSelection(this, this.IsSelected);
                }
            }

            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Tries to set focus to the <see cref="ListItem"/>.
        /// </summary>
        protected virtual void TryFocus()
        {
            UIElement focusedElement = FocusManagerHelper.GetFocusedElement(this) as UIElement;
            // A focused element that is not a UIElement counts as null. Focus moves here when it
            // is absent, elsewhere or already on this item; if a descendant inside the content
            // holds it, that descendant keeps it.
            if (focusedElement == null || focusedElement == this ||
                 !this.IsAncestorOf(focusedElement))
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Called when [is highlighted changed].
        /// </summary>
        protected virtual void OnIsHighlightedChanged()
        {
            this.ChangeVisualState(true);
        }

        /// <summary>
        /// Handles the left mouse up/down events.
        /// </summary>
        internal void OnMouseLeftButtonDown()
        {
            // Example: pressing an unselected item updates the selection now and the release does
            // nothing; pressing a selected item does nothing now, and the release sends the Left
            // interaction instead, so a selected item changes only when the click completes.
            // justSelected is set even when there is no helper.
            isMouseLeftButtonDownOccured = true;
            justSelected = !IsSelected;

            if (this.SelectionHelper != null)
            {
                if (justSelected)
                {
                    this.SelectionHelper.UpdateSelectionOnUserInteraction(this, SelectionMouseState.Left);

                    RadRoutedEventArgs args = new RadRoutedEventArgs(RadListBox.SelectionChangedWithClickEvent);
                    RaiseEvent(args);
                }
            }
        }

        internal void OnMouseLeftButtonUp()
        {
            if (isMouseLeftButtonDownOccured)
            {
                if (this.SelectionHelper != null)
                {
                    if (!justSelected)
                    {
                        this.SelectionHelper.UpdateSelectionOnUserInteraction(this, SelectionMouseState.Left);

                        RadRoutedEventArgs args = new RadRoutedEventArgs(RadListBox.SelectionChangedWithClickEvent);
                        RaiseEvent(args);
                    }
                }

                // Reset so that a later release without a fresh press on this item is ignored.
                this.isMouseLeftButtonDownOccured = false;
            }
        }

        /// <summary>
        /// Routes the change to the virtual instance method so subclasses can extend it.
        /// </summary>
        private static void OnIsSelectedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ListItem).OnIsSelectedChanged();
        }

        #region ListItem

        public ListItem()
        {
            // Enabling or disabling the item switches between the Disabled state and the Normal
            // and selection states.
            this.IsEnabledChanged += new DependencyPropertyChangedEventHandler(this.OnIsEnabledChangedHandler);
        }

        private static void OnIsHighlightedChanged(DependencyObject d, DependencyPropertyChangedEventArgs args)
        {
            (d as ListItem).OnIsHighlightedChanged();
        }

        private void OnIsEnabledChangedHandler(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.ChangeVisualState(true);
        }

        #endregion
    }
}

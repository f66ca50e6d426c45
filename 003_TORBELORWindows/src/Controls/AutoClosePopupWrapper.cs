/*
 * Keeps a popup open for an owner element and closes it on its own when the user clicks outside,
 * moves keyboard focus away, or releases the left button away from the panel after moving over it.
 * The constructor wires handlers on the popup, the owner and the popup's child. Setting IsOpen
 * drives the popup and takes the mouse capture for the owner's subtree, so clicks outside still
 * reach the owner's handlers. The popup's own Opened and Closed events are relayed as this
 * wrapper's events. Dispose closes the popup and removes every handler.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    internal class AutoClosePopupWrapper : IPopupWrapper, IDisposable
    {
        /// <summary>
        /// Set by any mouse move over the popup child and cleared on every open or close. A
        /// left-button release then closes the panel only after the pointer has been over it.
        /// </summary>
        private bool hasMouseEntered;

        public AutoClosePopupWrapper(Popup popup, FrameworkElement owner, bool useAnimation = true)
        {
            popup.TestNotNull("popup");
            owner.TestNotNull("owner");

            this.Popup = popup;
            this.Owner = owner;

            this.Popup.Opened += new EventHandler(this.OnPopupOpened);
            this.Popup.Closed += new EventHandler(this.OnPopupClosed);
            this.Popup.AddHandler(PopupCommands.CloseEvent, new EventHandler<RoutedEventCommandEventArgs>(this.OnCloseEvent));

            // PopupAnimation has no effect unless AllowsTransparency is true, so it is set before
            // the animation is chosen.
            this.Popup.AllowsTransparency = true;

            if (useAnimation)
            {
                this.Popup.PopupAnimation = System.Windows.SystemParameters.ComboBoxPopupAnimation;
            }

            // These five handlers together decide when the popup closes automatically. Dispose
            // removes the same set.
            this.Owner.PreviewMouseDown +=
                new MouseButtonEventHandler(this.OnPreviewMouseButtonDown);
            this.Owner.IsKeyboardFocusWithinChanged +=
                new DependencyPropertyChangedEventHandler(this.OwnerKeyboardFocusWithinChanged);
            this.Owner.MouseLeftButtonUp += new MouseButtonEventHandler(this.OnMouseLeftButtonUp);
            this.Owner.MouseLeftButtonDown += new MouseButtonEventHandler(this.OnMouseLeftButtonDown);
            this.Owner.LostMouseCapture += new MouseEventHandler(this.OnLostMouseCapture);

            // Only a child present at construction is watched. Without one, hasMouseEntered never
            // becomes true and a left-button release never closes the popup.
            if (this.Popup.Child != null)
            {
                this.Popup.Child.MouseMove += new MouseEventHandler(this.PopupChild_MouseMove);
            }
        }

        public event EventHandler Opened;
        public event EventHandler Closed;

        public bool IsOpen
        {
            get
            {
                return this.Popup.IsOpen;
            }
            set
            {
                if (value == true)
                {
                    this.hasMouseEntered = false;
                    // Capture is taken before the popup opens, so a mouse press outside is routed
                    // to the owner and can close it.
                    Mouse.Capture(this.Owner, CaptureMode.SubTree);
                    this.Popup.IsOpen = true;
                }
                else
                {
                    this.hasMouseEntered = false;
                    // Only release the mouse capture if the capture is set to the
                    // owner - this way, we will not interrupt other processes such 
                    // as when scrolling over the popup content
                    if (Mouse.Captured == this.Owner)
                    {
                        Mouse.Capture(null);
                    }
                    this.Popup.IsOpen = false;
                }
            }
        }

        protected FrameworkElement Owner { get; private set; }

        protected Popup Popup { get; private set; }

        public void Dispose()
        {
            // Runs first, while Owner and Popup are still set, because the IsOpen setter needs
            // both to release capture and close.
            this.IsOpen = false;

            // A new delegate instance still removes the earlier handler, because delegate equality
            // compares target and method.
            this.Owner.PreviewMouseDown -= new MouseButtonEventHandler(this.OnPreviewMouseButtonDown);
            this.Owner.IsKeyboardFocusWithinChanged -=
                new DependencyPropertyChangedEventHandler(this.OwnerKeyboardFocusWithinChanged);
            this.Owner.MouseLeftButtonUp -= new MouseButtonEventHandler(this.OnMouseLeftButtonUp);
            this.Owner.MouseLeftButtonDown -= new MouseButtonEventHandler(this.OnMouseLeftButtonDown);
            this.Owner.LostMouseCapture -= new MouseEventHandler(this.OnLostMouseCapture);

            if (this.Popup.Child != null)
            {
                this.Popup.Child.MouseMove -= new MouseEventHandler(this.PopupChild_MouseMove);
            }

            this.Owner = null;

            this.Popup.Opened -= new EventHandler(this.OnPopupOpened);
            this.Popup.Closed -= new EventHandler(this.OnPopupClosed);
            this.Popup.RemoveHandler(PopupCommands.CloseEvent, new EventHandler<RoutedEventCommandEventArgs>(this.OnCloseEvent));

            this.Popup = null;
        }

        protected virtual void OnPopupOpened(object sender, EventArgs e)
        {
            // Capture is taken again once the popup is actually shown.
            Mouse.Capture(this.Owner, CaptureMode.SubTree);

            if (this.Opened != null)
            {
                this.Opened(this, System.EventArgs.Empty);
            }
        }

        protected virtual void OnPopupClosed(object sender, EventArgs e)
        {
            if (this.Closed != null)
            {
                this.Closed(this, System.EventArgs.Empty);
            }
        }

        private void ClickedOutsidePopup(object sender, RadRoutedEventArgs e)
        {
            var popupWrapperOwner = sender as IPopupWrapperOwner;

            if (popupWrapperOwner == null ||
                popupWrapperOwner.ShouldCloseOnMouseButtonUp(e.OriginalSource as UIElement) ||
                popupWrapperOwner.ShouldCloseOnMouseButtonDown(e.OriginalSource as UIElement))
            {
                this.IsOpen = false;
            }

            e.Handled = true;
        }

        /// <summary>
        /// PopupCommands.Close, executed inside the popup, closes it and stops there;
        /// PopupCommands.CloseAll goes on bubbling, so the popups that hold this one close too.
        /// </summary>
        private void OnCloseEvent(object sender, RoutedEventCommandEventArgs e)
        {
            this.IsOpen = false;
            e.Handled = !e.AppliesToAll;
        }

        private void OnPreviewMouseButtonDown(object sender, MouseButtonEventArgs e)
        {
            var popupWrapperOwner = sender as IPopupWrapperOwner;

            if (popupWrapperOwner == null || popupWrapperOwner.ShouldCloseOnMouseButtonDown(e.OriginalSource as UIElement))
            {
                this.IsOpen = false;
            }
        }

        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            var popupWrapperOwner = sender as IPopupWrapperOwner;

            // Capture goes back to the owner unless an IPopupWrapperOwner sender declines through
            // ShouldRecaptureMouse.
            if (popupWrapperOwner == null || popupWrapperOwner.ShouldRecaptureMouse((DependencyObject)e.OriginalSource))
            {
                Mouse.Capture(this.Owner, CaptureMode.SubTree);
            }
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // While the owner holds capture, a press outside its subtree is reported with the
            // owner itself as the original source, so this test identifies a click outside. The
            // event is marked handled even when the popup stays open.
            if (Mouse.Captured == this.Owner && e.OriginalSource == this.Owner)
            {
                this.IsOpen = false;
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var popupWrapperOwner = sender as IPopupWrapperOwner;
            // A popup with no child is treated as not under the pointer.
            bool isMouseOverPopup = this.Popup.Child == null ? false : this.Popup.Child.IsMouseOver;

            // For example, the user presses on the owner, drags across the panel, then releases
            // outside it: all conditions hold and the popup closes. If they press and release
            // without ever crossing the panel, hasMouseEntered is false and it stays open.
            if (this.hasMouseEntered && !isMouseOverPopup && this.IsOpen &&
                (popupWrapperOwner == null || popupWrapperOwner.ShouldCloseOnMouseButtonUp(e.OriginalSource as UIElement)))
            {
                this.IsOpen = false;
                e.Handled = true;
            }
        }

        private void OwnerKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Acts only when focus has left the owner's whole subtree while the popup is open.
            if (this.IsOpen && !this.Owner.IsKeyboardFocusWithin)
            {
                var popupWrapperOwner = sender as IPopupWrapperOwner;

                if (popupWrapperOwner == null || popupWrapperOwner.ShouldCloseOnKeyboardFocusWithinChanged(sender as UIElement))
                {
                    this.IsOpen = false;
                }
            }
        }

        private void PopupChild_MouseMove(object sender, MouseEventArgs e)
        {
            bool isMouseOverPopup = true;

            // Since the flag is only ever OR-ed with true here, one move over the child is enough
            // to set it.
            this.hasMouseEntered |= isMouseOverPopup;
        }
    }
}

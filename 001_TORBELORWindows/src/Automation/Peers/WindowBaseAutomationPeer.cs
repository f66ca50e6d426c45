/*
 * Exposes a WindowBase to UI Automation as both a Window pattern (close, minimize, maximize,
 * modality) and a Transform pattern (move and resize) by returning the peer itself from
 * GetPattern. Each pattern member reads or writes the owner window through the WindowBaseOwner
 * cast. Window settings are gathered as property/value pairs in the virtual
 * GetCustomPropertyValuesCore, which derived peers extend, and then serialized into the item
 * status string. The internal Raise methods turn window state, bounds and focus changes into
 * property-changed events for automation clients.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Automation.Peers
{
    /// <summary>
    /// Exposes WindowBase types to UI Automation.
    /// </summary>
    public class WindowBaseAutomationPeer : FrameworkElementAutomationPeer, ITransformProvider, IWindowProvider
    {
        /// <summary>
        /// Virtual so that derived peers can call it and append their own entries; the list starts
        /// from the owner's headered-content-control properties, and the window entries are added
        /// after them in a fixed order.
        /// </summary>
        internal virtual IList<PropertyValuePair> GetCustomPropertyValuesCore()
        {
            var owner = this.WindowBaseOwner;
            var properties = owner.ListHeaderedContentControlProperties();

            if (owner == null)
            {
                return properties;
            }

            properties.Add("IsOpen", owner.IsOpen);
            properties.Add("IsTopmost", owner.IsTopmost);
            properties.Add("CaptionHeight", owner.CaptionHeight);
            properties.Add("ResizeBorder", owner.ResizeBorder);
            properties.Add("IsResizing", owner.IsResizing);
            properties.Add("IsDragging", owner.IsDragging);
            properties.Add("IsLayoutChanging", owner.IsLayoutChanging);
            properties.Add("WindowState", owner.WindowState);
            properties.Add("ResizeMode", owner.ResizeMode);
            properties.Add("CanClose", owner.CanClose);
            properties.Add("CanMove", owner.CanMove);
            properties.Add("IsActiveWindow", owner.IsActiveWindow);
            properties.Add("SizeToContent", owner.SizeToContent);
            properties.Add("HideMaximizeButton", owner.HideMaximizeButton);
            properties.Add("HideMinimizeButton", owner.HideMinimizeButton);

            return properties;
        }

        /// <summary>
        /// Gets the control type for the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>WindowBase name.</returns>
        protected override string GetClassNameCore()
        {
            return "WindowBase";
        }

        /// <summary>
        /// Gets the string that describes the functionality of the element that is associated with the UI Automation peer.
        /// </summary>
        /// <returns>WindowBase.</returns>
        protected override string GetHelpTextCore()
        {
            return "WindowBase";
        }

        /// <summary>
        /// Gets the serialized custom property values of the window.
        /// </summary>
        /// <returns>The serialized property values.</returns>
        protected override string GetItemStatusCore()
        {
            // Item status is the channel that carries the full property list to automation tools;
            // because the list method is virtual, a derived peer's extra entries appear here
            // without overriding this method.
            return this.GetCustomPropertyValuesCore().Serialize();
        }

        /// <summary>
        /// Initializes a new instance of the WindowBaseAutomationPeer class.
        /// </summary>
        /// <param name="owner">The WindowBase instance that is associated with this <see cref="WindowBaseAutomationPeer"/>.</param>
        public WindowBaseAutomationPeer(WindowBase owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Gets a value that indicates the window state.
        /// </summary>
        public WindowInteractionState InteractionState
        {
            get
            {
                // Always reports Running; the peer does not track any other interaction state.
                return WindowInteractionState.Running;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the window is modal.
        /// </summary>
        public bool IsModal
        {
            get
            {
                return this.WindowBaseOwner.IsModal;
            }
        }

        /// <summary>
        /// Gets a value that indicates whether the window is the topmost element in the z-order.
        /// </summary>
        public bool IsTopmost
        {
            get
            {
                return this.WindowBaseOwner.IsTopmost;
            }
        }

        /// <summary>
        /// Indicates whether the window can be maximized.
        /// </summary>
        public bool Maximizable
        {
            get
            {
                // Maximizing is offered only for ResizeMode.CanResize, so NoResize, CanMinimize
                // and CanResizeWithGrip all report false here.
                return this.WindowBaseOwner.ResizeMode == ResizeMode.CanResize;
            }
        }

        /// <summary>
        /// Indicates whether the window can be minimized.
        /// </summary>
        public bool Minimizable
        {
            get
            {
                // Minimizing is offered for CanResize and CanMinimize, so a window set to
                // CanMinimize can be minimized but not maximized or resized.
                return this.WindowBaseOwner.ResizeMode == ResizeMode.CanResize || this.WindowBaseOwner.ResizeMode == ResizeMode.CanMinimize;
            }
        }

        /// <summary>
        /// Gets the visual state of the window.
        /// </summary>
        public WindowVisualState VisualState
        {
            get
            {
                // Maps the WPF window state one-to-one onto the automation visual state; any value
                // other than Minimized or Maximized reaches the default label and reports Normal.
                switch (this.WindowBaseOwner.WindowState)
                {
                    case System.Windows.WindowState.Normal:
                    default:
                        return WindowVisualState.Normal;
                    case System.Windows.WindowState.Minimized:
                        return WindowVisualState.Minimized;
                    case System.Windows.WindowState.Maximized:
                        return WindowVisualState.Maximized;
                }
            }
        }

        /// <summary>
        /// Indicates whether the window can be rotated. Always false.
        /// </summary>
        public bool CanRotate
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates whether the window can be resized.
        /// </summary>
        public bool CanResize
        {
            get
            {
                return this.WindowBaseOwner.ResizeMode == ResizeMode.CanResize;
            }
        }

        /// <summary>
        /// Indicates whether the window can be moved
        /// </summary>
        public bool CanMove
        {
            get
            {
                // Moving is refused while the window is maximized even when the owner allows
                // moving, so Move throws for a maximized window until it is restored.
                return this.WindowBaseOwner.CanMove && this.WindowBaseOwner.WindowState != System.Windows.WindowState.Maximized;
            }
        }

        /// <summary>
        /// Gets an instance of WindowBase class asociated with this automation peer.
        /// </summary>
        private WindowBase WindowBaseOwner
        {
            get
            {
                // Soft cast: an owner that is not a WindowBase gives null, and the pattern members
                // that dereference it then throw NullReferenceException.
                return this.Owner as WindowBase;
            }
        }

        /// <summary>
        /// Closes the window.
        /// </summary>
        public void Close()
        {
            this.WindowBaseOwner.Close();
        }

        /// <summary>
        /// Sets visual state of the window.
        /// </summary>
        /// <param name="state">Next state of the window.</param>
        public void SetVisualState(WindowVisualState state)
        {
            // The only step is setting WindowState on the owner; a state other than Minimized or
            // Maximized reaches the default label and sets Normal.
            switch (state)
            {
                case WindowVisualState.Normal:
                default:
                    this.WindowBaseOwner.WindowState = System.Windows.WindowState.Normal;
                    break;
                case WindowVisualState.Minimized:
                    this.WindowBaseOwner.WindowState = System.Windows.WindowState.Minimized;
                    break;
                case WindowVisualState.Maximized:
                    this.WindowBaseOwner.WindowState = System.Windows.WindowState.Maximized;
                    break;
            }
        }

        /// <summary>
        /// Blocks the calling code for the specified time (milliseconds) or until the associated process enters an <see cref="WindowInteractionState.ReadyForUserInteraction"/> state, 
        /// which ever completes first.
        /// This not mean to be implemented for non process windows.
        /// </summary>
        /// <param name="milliseconds">The amount of time, in milliseconds, to wait for an <see cref="WindowInteractionState.ReadyForUserInteraction"/> state.</param>
        /// <returns>True if the window has entered the <see cref="WindowInteractionState.ReadyForUserInteraction"/> state;
        /// false if the window is in any other state or time-out occurs.</returns>
        public bool WaitForInputIdle(int milliseconds)
        {
            // Returns false at once without waiting, whatever the time-out.
            return false;
        }

        /// <summary>
        /// Rotation is not supported; always throws an <see cref="InvalidOperationException"/>.
        /// </summary>
        /// <param name="degrees">Rotation is degress.</param>
        public void Rotate(double degrees)
        {
            throw new InvalidOperationException("The window still do not support rotation.");
        }

        /// <summary>
        /// Resizes the window.
        /// </summary>
        /// <param name="width">New value of the Width property.</param>
        /// <param name="height">New value of the Height property.</param>
        public void Resize(double width, double height)
        {
            // Checks run in order: enabled state, resize permission, then each dimension; the
            // first failure throws, and because both sizes are assigned only after all checks
            // pass, the owner is never left half-resized.
            this.GuarantyEnabled();

            if (!this.CanResize)
            {
                throw new InvalidOperationException("Can not resize non resizable windows.");
            }

            // Zero is allowed, while negatives, NaN and infinities are rejected; for example
            // Resize(300, -1) passes the width check and throws ArgumentOutOfRangeException for
            // height before Width is touched.
            if (double.IsInfinity(width) || double.IsNaN(width) || 0 > width)
            {
                throw new ArgumentOutOfRangeException("width");
            }

            if (double.IsInfinity(height) || double.IsNaN(height) || 0 > height)
            {
                throw new ArgumentOutOfRangeException("height");
            }

            this.WindowBaseOwner.Width = width;
            this.WindowBaseOwner.Height = height;
        }

        /// <summary>
        /// Moves window position.
        /// </summary>
        /// <param name="x">New child window left.</param>
        /// <param name="y">New child window top.</param>
        public void Move(double x, double y)
        {
            // Same order as Resize: enabled state, then CanMove (which also refuses a maximized
            // window), then the coordinates.
            this.GuarantyEnabled();

            if (!this.CanMove)
            {
                throw new InvalidOperationException("Can not move non movable windows.");
            }

            // Unlike the sizes in Resize, negative coordinates are accepted, so Move(-20, 10)
            // succeeds; only NaN and infinities are rejected.
            if (double.IsInfinity(x) || double.IsNaN(x))
            {
                throw new ArgumentOutOfRangeException("x");
            }

            if (double.IsInfinity(y) || double.IsNaN(y))
            {
                throw new ArgumentOutOfRangeException("y");
            }

            this.WindowBaseOwner.Left = x;
            this.WindowBaseOwner.Top = y;
        }

        /// <summary>
        /// Returns an implementation of an automation-defined control pattern if provided.
        /// Propagates this element as an ITransformProvider and IWindowProvider.
        /// </summary>
        /// <param name="patternInterface">Point of overriding for which implementation is requested. True only for interfaces ITransformProvider and IWindowProvide.</param>
        /// <returns>This instance if the patternExtension is ITransformProvider or IWindowProvider; otherwise, a call to the base behavior.</returns>
        public override object GetPattern(PatternInterface patternInterface)
        {
            // Returning the peer itself is what makes the IWindowProvider and ITransformProvider
            // members of this class reachable by automation clients; any other pattern request
            // goes to the base peer.
            if (patternInterface == PatternInterface.Window || patternInterface == PatternInterface.Transform)
            {
                return this;
            }

            return base.GetPattern(patternInterface);
        }

        /// <summary>
        /// Turns a window-state change into a property-changed event on the Window pattern's
        /// visual-state property, passing the old and new values through as given.
        /// </summary>
        internal void RaiseAutomationWindowStateChanged(object oldState, object newState)
        {
            this.RaisePropertyChangedEvent(WindowPatternIdentifiers.WindowVisualStateProperty, oldState, newState);
        }

        /// <summary>
        /// Reports a change of the element's bounding rectangle with the old and new values passed
        /// through as given.
        /// </summary>
        internal void RaiseAutomationBoundingRectangleChanged(object oldParam, object newParam)
        {
            this.RaisePropertyChangedEvent(AutomationElementIdentifiers.BoundingRectangleProperty, oldParam, newParam);
        }

        internal void RaiseAutomationHasKeyboardFocusChanged(bool newState)
        {
            // The old value is taken as the negation of the new one, so calling with true reports
            // a change from false to true.
            this.RaisePropertyChangedEvent(AutomationElementIdentifiers.HasKeyboardFocusProperty, !newState, newState);
        }

        /// <summary>
        /// Gets a value that indicates that the control and its descendants contain UI or information to be provided to the user. This is typically a property of container controls.
        /// </summary>
        /// <returns>Returns Window for WindowBase implementation.</returns>
        protected override AutomationControlType GetAutomationControlTypeCore()
        {
            return AutomationControlType.Window;
        }

        protected override string GetNameCore()
        {
            // The base name, such as one set through AutomationProperties.Name, wins; only when it
            // is null or empty does the header's ToString text stand in, and a window with no
            // header gets an empty name.
            var name = base.GetNameCore();

            if (string.IsNullOrEmpty(name))
            {
                name = this.WindowBaseOwner.HasHeader ? this.WindowBaseOwner.Header.ToString() : string.Empty;
            }

            return name;
        }

        private void GuarantyEnabled()
        {
            // Throws the UI Automation ElementNotEnabledException, so Move and Resize refuse a
            // disabled window before checking anything else.
            if (!this.IsEnabled())
            {
                throw new ElementNotEnabledException();
            }
        }
    }
}

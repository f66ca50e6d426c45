/*
 * Lets the user drag, touch or key-press a splitter that resizes the nearest ISupportsResize
 * ancestor along its Orientation. Mouse input passes through DragValidator and touch through
 * TouchableResizeControl into the same Handle methods. Those call OnDragStarted, OnDragDelta and
 * OnDragComplete, which create, feed and end a ResizeData that lives for one drag. ResizeData
 * either resizes the parent live as the pointer moves, or slides a preview element and applies the
 * whole change at the end, reverting or skipping it on cancel. Arrow keys bypass ResizeData and
 * resize in fixed steps when no drag is active.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using TORBELOR.Windows.Controls.Internal;
using TORBELOR.Windows.Input.Touch;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Represents a ResizerBase that changes the width or height of the control in order to be resized.
    /// </summary>
    [TemplatePart(Name = "PART_PreviewControl", Type = typeof(FrameworkElement))]
    public class ResizeControl : ResizerBase
    {
        /// <summary>
        /// Step per arrow key press: Left and Up give -10, Right and Down give +10, before clamping
        /// and right-to-left reversal.
        /// </summary>
        private const double KeyboardIncrement = 10;

        /// <summary>
        /// Gets or sets the ShowsPreview property. This dependency property 
        /// indicates whether a preview feedback for the user should be shown during resize.
        /// </summary>
        public static readonly DependencyProperty ShowsPreviewProperty = DependencyProperty.Register(
            "ShowsPreview",
            typeof(bool),
            typeof(ResizeControl),
            new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets the PreviewStyle property. This dependency property 
        /// indicates the style of the preview feedback for the user.
        /// </summary>
        public static readonly DependencyProperty PreviewStyleProperty = DependencyProperty.Register(
            "PreviewStyle",
            typeof(Style),
            typeof(ResizeControl),
            new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the ResizeControl class.
        /// </summary>
        public ResizeControl()
        {
            this.DefaultStyleKey = typeof(ResizeControl);
            // The validator subscribes itself to this control's mouse events, so the control keeps
            // it alive; the touch wrapper below holds both only through WeakReferences.
            DragValidator dragValidator = DragValidator.Attach(this);
            TouchManager.RegisterTouchableElement(new TouchableResizeControl(new WeakReference(this), dragValidator));
            // Orientation still has its default of Horizontal here, so this gives SizeWE; later
            // changes go through OnOrientationPropertyChanged.
            this.Cursor = this.Orientation == Orientation.Horizontal ? Cursors.SizeWE : Cursors.SizeNS;
        }

        /// <summary>
        /// Gets or sets a value indicating whether a preview feedback for the user
        /// should be shown during resize.
        /// </summary>
        public bool ShowsPreview
        {
            get { return (bool)this.GetValue(ShowsPreviewProperty); }
            set { this.SetValue(ShowsPreviewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style of the preview feedback for the user.
        /// </summary>
        public Style PreviewStyle
        {
            get { return (Style)this.GetValue(PreviewStyleProperty); }
            set { this.SetValue(PreviewStyleProperty, value); }
        }

        /// <summary>
        /// Defaults to Horizontal and selects the offset axis, the preview transform axis, the
        /// cursor and whether right-to-left reversal applies.
        /// </summary>
        internal static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ResizeControl), new PropertyMetadata(Orientation.Horizontal, OnOrientationPropertyChanged));

        internal Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        private static void OnOrientationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ResizeControl rs = d as ResizeControl;
            Orientation value = (Orientation)e.NewValue;
            if (rs != null)
            {
                rs.Cursor = value == Orientation.Horizontal ? Cursors.SizeWE : Cursors.SizeNS;
            }
        }

        private FrameworkElement previewControl;
        private ResizeData resizeData;

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) 
        /// call ApplyTemplate. In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Read once per template; if the part is absent, ResizeData runs with a null preview
            // and no transform is moved.
            this.previewControl = this.GetPreviewControl();
        }

        internal virtual FrameworkElement GetPreviewControl()
        {
            return this.GetTemplateChild("PART_PreviewControl") as FrameworkElement;
        }

        /// <summary>
        /// Raises the KeyDown event.
        /// </summary>
        /// <param name="e"> The event arguments that contain information about the event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.Key)
            {
                case Key.Left:
                case Key.Up:
                    e.Handled = this.OnKeyboardMoveSplitter(-KeyboardIncrement);
                    break;
                case Key.Right:
                case Key.Down:
                    e.Handled = this.OnKeyboardMoveSplitter(KeyboardIncrement);
                    break;
                case Key.Escape:
                    // Escape acts only during a drag; canceling with a zero point applies no
                    // further offset before FinishResize undoes or discards the change.
                    if (this.resizeData != null)
                    {
                        this.OnDragComplete(default(Point), true);
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Item1 is the lower bound and Item2 the upper, for example bounds (-50, 120) turn 200
        /// into 120 and -80 into -50, while 30 stays 30. The order of the bounds is not checked.
        /// </summary>
        private static T Clamp<T>(Tuple<T, T> range, T value) where T : IComparable
        {
            if (value.CompareTo(range.Item1) < 0)
            {
                return range.Item1;
            }

            if (value.CompareTo(range.Item2) > 0)
            {
                return range.Item2;
            }

            return value;
        }

        private bool ShouldReverseResizerDirection()
        {
            // True only for right-to-left flow when ParentOfType finds no Popup ancestor;
            // horizontal changes are then negated so dragging or pressing Right still follows the
            // visual direction.
            return this.FlowDirection == System.Windows.FlowDirection.RightToLeft && this.ParentOfType<System.Windows.Controls.Primitives.Popup>() == null;
        }

        private void InitializeData()
        {
            ISupportsResize parent = this.GetParent();

            if (parent != null)
            {
                // Without an ISupportsResize ancestor, resizeData stays null, and later drag
                // deltas and completion do nothing beyond the visual state update.
                this.resizeData = new ResizeData(parent, this, this.previewControl);
            }
        }

        internal virtual bool OnKeyboardMoveSplitter(double change)
        {
            // Keyboard steps are refused while a drag owns resizeData, so the two input paths
            // never resize the parent at the same time.
            if (this.resizeData == null && FocusManagerHelper.IsKeyboardFocusWithin(this) && this.IsEnabled)
            {
                if (this.Orientation == System.Windows.Controls.Orientation.Horizontal && this.ShouldReverseResizerDirection())
                {
                    change *= -1;
                }
              
                ISupportsResize parent = this.GetParent();

                if (parent != null)
                {
                    // The step is clamped to the parent's current allowed range, so allowed (-4,
                    // 50) turns -10 into -4. The key counts as handled whenever a parent exists,
                    // even if the clamped step is zero.
                    var change1 = parent.GetAllowedChange(this);
                    parent.Resize(this, ResizeControl.Clamp<double>(change1, change));
                    return true;
                } 
            }
            return false;
        }

        internal virtual ISupportsResize GetParent()
        {
            // Takes the first ISupportsResize that GetParents yields; the method is virtual so
            // derived types can choose another target.
            return this.GetParents().OfType<ISupportsResize>().FirstOrDefault();
        }

        internal virtual void OnDragStarted()
        {
            if (this.IsEnabled)
            {
                // Focus is taken so that keys such as Escape reach OnKeyDown during the drag.
                this.Focus();
                this.InitializeData();
            }
        }

        internal virtual void OnDragDelta(Point offset)
        {
            if (this.resizeData != null)
            {
                // Offsets arrive cumulative from the drag start, not per move; ResizeData turns
                // them into increments.
                this.resizeData.ResizeControl(this.GetOffset(offset));
            }
        }

        internal virtual void OnDragComplete(Point offset, bool isCanceled)
        {
            // A canceled drag skips the final offset and ends with whatever ResizeData last
            // recorded, which FinishResize then reverses or drops.
            if (this.resizeData != null)
            {
                if (!isCanceled)
                {
                    this.resizeData.ResizeControl(this.GetOffset(offset));
                }

                this.resizeData.FinishResize(isCanceled);
                // Clearing the data ends the drag for this control and lets keyboard resizing run
                // again.
                this.resizeData = null;
            }

            // Runs even without an active drag, so the visual state is refreshed after every
            // completion call.
            this.ChangeVisualState(true);
        }

        private double GetOffset(Point offset)
        {
            if (this.Orientation == System.Windows.Controls.Orientation.Horizontal)
            {
                return offset.X;
            }
            
            return offset.Y;
        }

        /// <summary>
        /// Per-drag state: the allowed range and the preview mode are captured once at creation, so
        /// changes to ShowsPreview or to the parent's limits during a drag take effect only on the
        /// next drag.
        /// </summary>
        private class ResizeData
        {
            private Tuple<double, double> allowedChange = new Tuple<double, double>(0, 0);
            private bool showsPreview;
            /// <summary>
            /// In live mode this is the sum of what the parent actually accepted; in preview mode
            /// it is the preview's current position.
            /// </summary>
            private double currentChange;
            private ISupportsResize parent;
            private ResizeControl target;
            private FrameworkElement previewControl;
            private TranslateTransform previewControlTransform;
            private object parentOriginalZIndex;

            public ResizeData(ISupportsResize parent, ResizeControl splitter, FrameworkElement previewControl)
            {
                this.parent = parent;
                this.target = splitter;
                this.previewControl = previewControl;
                this.allowedChange = this.parent.GetAllowedChange(this.target);
                this.showsPreview = this.target.ShowsPreview;
                this.InitializePreviewControl();
            }

            public void ResizeControl(double newChange)
            {
                // In live mode the parent is asked only for the difference from the previous
                // total. With currentChange 30 and a new clamped offset of 45 it is asked for 15;
                // if it reports 10, the total becomes 40, so later differences stay relative to
                // the real size.
                newChange = global::TORBELOR.Windows.Controls.ResizeControl.Clamp<double>(this.allowedChange, newChange);

                if (!this.showsPreview)
                {
                    var actualResized = parent.Resize(this.target, newChange - this.currentChange);
                    newChange = this.currentChange + actualResized;
                }
                else if (this.previewControlTransform != null)
                {
                    // Preview mode leaves the parent untouched and moves only the preview along
                    // the axis; with no template preview the change is only recorded.
                    if (this.target.Orientation == System.Windows.Controls.Orientation.Horizontal)
                    {
                        this.previewControlTransform.X = newChange;
                    }
                    else
                    {
                        this.previewControlTransform.Y = newChange;
                    }
                }

                this.currentChange = newChange;
            }

            public void FinishResize(bool isCanceled)
            {
                // Live mode has already applied the change, so only a cancel needs undoing, by the
                // negated total. Preview mode has applied nothing, so only a completed drag sends
                // the total in one call. The other two combinations change nothing.
                if (!this.showsPreview & isCanceled)
                {
                    this.parent.Resize(this.target, -this.currentChange);
                }
                else if (this.showsPreview && !isCanceled)
                {
                    this.parent.Resize(this.target, this.currentChange);
                }

                if (this.previewControl != null)
                {
                    this.previewControl.Visibility = Visibility.Collapsed;
                }

                // Restores the ZIndex raised in InitializePreviewControl. An originally unset
                // local value is cleared and an int is written back. Any other value, including
                // the null left when no preview was shown, is left alone.
                var dependencyParent = this.parent as DependencyObject;

                if (dependencyParent != null)
                {
                    if (this.parentOriginalZIndex == DependencyProperty.UnsetValue)
                    {
                        dependencyParent.ClearValue(Panel.ZIndexProperty);
                    }
                    else if (this.parentOriginalZIndex is int)
                    {
                        dependencyParent.SetValue(Panel.ZIndexProperty, this.parentOriginalZIndex);
                    }
                }

                // Dropping the references ends this instance's use; the owner discards it right
                // after.
                this.previewControlTransform = null;
                this.previewControl = null;
            }

            /// <summary>
            /// Reuses an existing TranslateTransform; otherwise it replaces whatever
            /// RenderTransform the element had with a new one.
            /// </summary>
            private static TranslateTransform EnsureTranslateTransform(UIElement target)
            {
                TranslateTransform transform = target.RenderTransform as TranslateTransform;
                if (transform == null)
                {
                    transform = new TranslateTransform();
                    target.RenderTransform = transform;
                }
                return transform;
            }

            private void InitializePreviewControl()
            {
                // The preview is shown, reset to zero offset and the parent lifted only when a
                // template preview exists and ShowsPreview is true.
                if (this.previewControl != null && this.showsPreview)
                {
                    this.previewControl.Visibility = Visibility.Visible;
                    this.previewControlTransform = EnsureTranslateTransform(this.previewControl);
                    this.previewControlTransform.X = 0;
                    this.previewControlTransform.Y = 0;

                    var dependencyParent = this.parent as DependencyObject;
                    if (dependencyParent != null)
                    {
                        // ReadLocalValue returns UnsetValue when no local ZIndex was set, and
                        // FinishResize uses that to clear the value rather than overwrite it.
                        this.parentOriginalZIndex = dependencyParent.ReadLocalValue(Panel.ZIndexProperty);
                        // Raising the parent to ZIndex 10000 lets the preview draw above sibling
                        // elements while the drag lasts.
                        dependencyParent.SetValue(Panel.ZIndexProperty, 10000);
                    }
                }
            }
        }

        /// <summary>
        /// Turns mouse button, move and capture events into drag start, delta and completion calls;
        /// touch input enters through the internal Handle methods instead.
        /// </summary>
        private class DragValidator
        {
            private bool isDragging;
            private Point start;
            private ResizeControl target;

            private DragValidator(ResizeControl target)
            {
                this.target = target;
                target.MouseLeftButtonDown += this.OnTargetMouseLeftButtonDown;
                target.MouseLeftButtonUp += this.OnTargetMouseLeftButtonUp;
                target.LostMouseCapture += this.OnTargetLostMouseCapture;
                target.MouseMove += this.OnTargetMouseMove;
            }

            public static DragValidator Attach(ResizeControl resizer)
            {
                return new DragValidator(resizer);
            }

            private void OnTargetMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                // Dragging begins only if CaptureMouse succeeds. Positions come from
                // GetPosition(null), so they are measured in a frame that does not move with this
                // control as the parent resizes.
                this.HandleTargetMouseLeftButtonDown(e.GetPosition(null), this.target.CaptureMouse());
            }

            internal void HandleTargetMouseLeftButtonDown(Point position, bool canStartDragging)            
            {
                this.start = position;
                this.isDragging = canStartDragging;

                if (this.isDragging)
                {
                    this.target.OnDragStarted();
                }
            }

            private void OnTargetMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                this.HandleTargetMouseLeftButtonUp(e.GetPosition(null));                
            }

            private void OnTargetLostMouseCapture(object sender, MouseEventArgs e)
            {
                // Losing capture in the middle of a drag, for example to another element, cancels
                // the drag.
                if (this.isDragging)
                {
                    this.isDragging = false;
                    this.target.OnDragComplete(default(Point), true);
                }
            }

            internal void HandleTargetMouseLeftButtonUp(Point position)
            {
                if (this.isDragging)
                {
                    // isDragging is cleared before ReleaseMouseCapture, which raises
                    // LostMouseCapture, so that handler sees no drag and does not cancel the drag
                    // that just completed.
                    this.isDragging = false;
                    this.target.OnDragComplete(this.GetOffset(position), false);
                    this.target.ReleaseMouseCapture();
                }
            }

            /// <summary>
            /// Offsets are cumulative from the press point and floored: with a start X of 100, a
            /// position of 103.7 gives 3 and 96.2 gives -4.
            /// </summary>
            private Point GetOffset(Point position)
            {
                // Floor to prevent small jumps on mouse over.
                double offsetX = Math.Floor(position.X - this.start.X);
                double offsetY = Math.Floor(position.Y - this.start.Y);

                // Only X is negated for right-to-left, matching the horizontal-only reversal in
                // the keyboard path; Y is never reversed.
                offsetX = this.target.ShouldReverseResizerDirection() ? -offsetX : offsetX;

                return new Point(offsetX, offsetY);
            }

            internal void HandleTargetMouseMove(Point position)
            {
                this.target.OnDragDelta(this.GetOffset(position));
            }

            private void OnTargetMouseMove(object sender, MouseEventArgs e)
            {
                // Moves without a drag, such as hovering, are ignored.
                if (this.isDragging)
                {
                    this.HandleTargetMouseMove(e.GetPosition(null));
                }
            }
        }

        /// <summary>
        /// Routes touch taps into the DragValidator. It holds the control and the validator only
        /// through WeakReferences, so their lifetime stays with the control.
        /// </summary>
        private class TouchableResizeControl : TouchableElementBase
        {
            private WeakReference validatorReference;

            public TouchableResizeControl(WeakReference owner, DragValidator validator)
                : base(owner)
            {
                this.validatorReference = new WeakReference(validator);
            }

            public DragValidator DragValidator
            {
                get
                {
                    // Returns null once the validator has been collected.
                    if (!this.validatorReference.IsAlive)
                    {
                        return null;
                    }

                    return this.validatorReference.Target as DragValidator;
                }
            }
        
            public override bool HandleTap
            {
                get
                {
                    // Taps are claimed so that touch drives the resizer, while tap-and-hold,
                    // scrolling and scaling are declined.
                    return true;
                }
            }

            public override bool HandleTapAndHold
            {
                get
                {
                    return false;
                }
            }

            public override bool CanHorizontallyScroll
            {
                get
                {
                    return false;
                }
            }

            public override bool CanVerticallyScroll
            {
                get
                {
                    return false;
                }
            }

            public override bool CanScale
            {
                get
                {
                    return false;
                }
            }

            public override void TapDown(Point position, int taps)
            {
                // Touch starts a drag unconditionally, because this path requests no mouse
                // capture.
                this.DragValidator.HandleTargetMouseLeftButtonDown(position, true);
            }

            public override void TapUp(Point position)
            {
                this.DragValidator.HandleTargetMouseLeftButtonUp(position);
            }

            public override void TapMove(Point position)
            {
                this.DragValidator.HandleTargetMouseMove(position);
            }
        }
    }
}

/*
 * Shows a floating drag cue in the adorner layer of the drag source's root visual and keeps it
 * under the pointer. A drag uses it in order: set RelativeStartPoint, DragVisualOffset,
 * DragCueOffset and Content, then call Show, then Move on each pointer move,
 * UpdateCursorAndEffects as the drop target changes, and finally Hide and Clear. The layer field
 * is shared by all of these; it also serves as EventSource for the mouse events and capture calls,
 * so those work only between Show and Clear. The first Move adds the adorner to the layer, and the
 * first layout pass after that asks the dragged element once for a cue offset.
 */
namespace TORBELOR.Windows.DragDrop
{
    using System;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using TORBELOR.Windows.Input.Touch;

    /// <summary>
    /// Implements services for dragging data between components.
    /// </summary>
    internal class DragHelper
    {
        /// <summary>
        /// The adorner layer of the drag drop.
        /// </summary>
        private AdornerLayer layer;

        /// <summary>
        /// The drag adorner of the drag drop.
        /// </summary>
        private DragAdorner adorner;

        /// <summary>
        /// A value indicating whether the adorner is in the visual tree.
        /// </summary>
        private bool adorderIsInVisualTree;

        /// <summary>
        /// The element being dragged.
        /// </summary>
        private DependencyObject draggedElement;

        /// <summary>
        /// Occurs when a move event occurs on the event source.
        /// </summary>
        public event MouseEventHandler MouseMove
        {
            add
            {
                // Subscribing goes to the layer, so this is valid only after Show has found a
                // layer; before Show or after Clear, EventSource is null.
                this.EventSource.PreviewMouseMove += value;
            }

            remove
            {
                this.EventSource.PreviewMouseMove -= value;
            }
        }

        /// <summary>
        /// Occurs when a left button up event occurs on the event source. 
        /// </summary>
        public event MouseButtonEventHandler MouseLeftButtonUp
        {
            add
            {
                // Left-button-up is taken from the adorner layer, the same element that
                // CaptureMouse captures with, so the release is seen there while capture is held.
                this.EventSource.MouseLeftButtonUp += value;
            }

            remove
            {
                this.EventSource.MouseLeftButtonUp -= value;
            }
        }

        /// <summary>
        /// Occurs immediately before the element loses mouse capture. 
        /// </summary>
        public event MouseEventHandler LostMouseCapture
        {
            add
            {
                this.EventSource.LostMouseCapture += value;
            }

            remove
            {
                this.EventSource.LostMouseCapture -= value;
            }
        }

        /// <summary>
        /// Gets or sets the coordinates of where the initial selection of the data is relative to the element being dragged.
        /// </summary>
        public Point RelativeStartPoint
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the offset of the visual to the drag cue.
        /// </summary>
        public Point DragVisualOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the offset of the drag cue.
        /// </summary>
        public Point DragCueOffset
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the content being dragged.
        /// </summary>
        public object Content
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the event source to use.
        /// </summary>
        internal UIElement EventSource
        {
            get
            {
                // The adorner layer, not the dragged element, is the source of events and mouse
                // capture; it is null before Show, when the root visual has no adorner layer, and
                // after Clear.
                return this.layer;
            }
        }

        /// <summary>
        /// Moves the focus to the drag drop.
        /// </summary>
        /// <returns>
        /// True if the drag drop gained focus; otherwise, false.
        /// </returns>
        public bool Focus()
        {
            // Always reports success without moving keyboard focus.
            return true;
        }

        /// <summary>
        /// Releases the mouse capture of the layer.
        /// </summary>
        public void ReleaseMouseCapture()
        {
            this.EventSource.ReleaseMouseCapture();
        }

        /// <summary>
        /// Releases the touch capture of the drag drop.
        /// </summary>
        public void ReleaseTouchCapture()
        {
            // Touch capture is released through TouchManager, not through the layer, so this does
            // not depend on EventSource being set.
            TouchManager.ReleaseTouchCapture();
        }

        /// <summary>
        /// Gets the mouse capture to the drag drop.
        /// </summary>
        /// <returns>
        /// True if the mouse was successfully captured; otherwise, false.
        /// </returns>
        public bool CaptureMouse()
        {
            return this.EventSource.CaptureMouse();
        }

        /// <summary>
        /// Updates the drag adorner.
        /// </summary>
        /// <param name="absoluteHorizontalOffset">
        /// The adorners absolute horizontal offset.
        /// </param>
        /// <param name="absoluteVerticalOffset">
        /// The adorners absolute vertical offset.
        /// </param>
        public void Move(double absoluteHorizontalOffset, double absoluteVerticalOffset)
        {
            // On the first Move the adorner enters the visual tree, and the layout hook is
            // attached just once, so the cue offset is requested once per drag and not on every
            // move.
            if (!this.adorderIsInVisualTree && this.layer != null)
            {
                this.adorderIsInVisualTree = true;
                this.layer.Add(this.adorner);
                // LayoutUpdated is used so the cue offset is asked for only after the decorator
                // has been added and laid out.
                this.adorner.Decorator.LayoutUpdated += this.OnDecoratorLayoutUpdated;
            }

            if (this.adorner != null)
            {
                // The pointer's absolute position is shifted back by the grab point so the cue
                // keeps the same spot under the pointer as the original element. Example: pointer
                // at (200, 150) and RelativeStartPoint (20, 10) place the cue at (180, 140).
                this.adorner.LeftOffset = absoluteHorizontalOffset - this.RelativeStartPoint.X;
                this.adorner.TopOffset = absoluteVerticalOffset - this.RelativeStartPoint.Y;
            }
        }

        /// <summary>
        /// Updates the drag drop and creates the drag adorner on the adorner layer of the root visual.
        /// </summary>
        /// <param name="dragSource">
        /// The origin of the drag.
        /// </param>
        public void Show(DependencyObject dragSource)
        {
            this.draggedElement = dragSource;
            // The cue is drawn over the whole root visual, so it can follow the pointer outside
            // the bounds of the drag source.
            UIElement window = DragOperation.GetRootVisual(dragSource) as UIElement;

            if (window == null)
            {
                throw new ArgumentException("DragSource should have UIElement as parent in the visual tree.");
            }

            // If the root has no adorner layer, no adorner is created and the cue is not shown;
            // the later calls depend on the layer being present.
            this.layer = AdornerLayer.GetAdornerLayer(window);
            if (this.layer != null)
            {
                this.adorner = new DragAdorner(this.Content, window);
                this.adorner.Decorator.RelativeStartPoint = this.RelativeStartPoint;
                // The visual offset is the sum of both offsets. Example: DragVisualOffset (5, 5)
                // plus DragCueOffset (10, 0) gives (15, 5). OnDecoratorLayoutUpdated recomputes
                // this once the dragged element has supplied its own cue offset.
                this.adorner.Decorator.DragVisualOffset = new Point(this.DragVisualOffset.X + this.DragCueOffset.X, this.DragVisualOffset.Y + this.DragCueOffset.Y);
            }
        }

        /// <summary>
        /// Clears the use default cursors and effects values and removes the adornment from the visual tree.
        /// </summary>
        public void Hide()
        {
            // ClearValue removes the local values set by UpdateCursorAndEffects, so the decorator
            // returns to its default cursor and effects state and nothing carries over to the next
            // drag.
            this.adorner.Decorator.ClearValue(DragDecorator.UseDefaultCursorsProperty);
            this.adorner.Decorator.ClearValue(DragDecorator.EffectsProperty);

            if (this.layer != null)
            {
                // Removal happens only if Show found a layer; the adorner itself is kept until
                // Clear.
                this.layer.Remove(this.adorner);
                this.adorderIsInVisualTree = false;
            }
        }

        /// <summary>
        /// Clears the layer and the adorner from the drag drop.
        /// </summary>
        public void Clear()
        {
            // After this EventSource is null, so the event accessors and capture calls must not be
            // used until Show runs again.
            this.layer = null;
            this.adorner = null;
        }

        /// <summary>
        /// Updates the drag cursors and effects.
        /// </summary>
        /// <param name="dragDropEffects">
        /// The drag drop effect.
        /// </param>
        /// <param name="cursor">
        /// The cursor to use.
        /// </param>
        /// <param name="useDefaultCursors">
        /// A value indicating whether the cursor should be default.
        /// </param>
        internal void UpdateCursorAndEffects(DragDropEffects dragDropEffects, Cursor cursor, bool useDefaultCursors)
        {
            if (this.adorner != null)
            {
                // Cursor and effects change only while a mouse or touch drag is in progress; calls
                // outside a drag, or before Show has made an adorner, do nothing.
                if (DragDropManager.IsDragInProgress || DragDropManager.IsInTouchDrag)
                {
                    this.adorner.Decorator.UseDefaultCursors = useDefaultCursors;

                    if (useDefaultCursors)
                    {
                        // With default cursors on, the system pointer is hidden for the whole
                        // application, so only the cue follows the pointer.
                        Mouse.OverrideCursor = Cursors.None;
                    }
                    else if (cursor != null)
                    {
                        // A given cursor overrides the pointer for the whole application until it
                        // is reset.
                        Mouse.OverrideCursor = cursor;
                    }
                    else
                    {
                        // Setting null removes the override, so each element's own cursor applies
                        // again.
                        Mouse.OverrideCursor = null;
                    }

                    // Effects are set last, after the cursor choice, in every branch.
                    this.adorner.Decorator.Effects = dragDropEffects;
                }
            }
        }

        /// <summary>
        /// Handles the layout updated event of the decorator and updates the drag cue offset.
        /// </summary>
        /// <param name="sender">
        /// The decorator.
        /// </param>
        /// <param name="e">
        /// The argument for the event.
        /// </param>
        private void OnDecoratorLayoutUpdated(object sender, EventArgs e)
        {
            // The handler detaches first because LayoutUpdated fires on many layout passes; this
            // runs just once for the handler attached in Move.
            this.adorner.Decorator.LayoutUpdated -= this.OnDecoratorLayoutUpdated;

            // Raising the cue-position event on the dragged element lets handlers on it or its
            // ancestors set a DragCueOffset, and the value is read back after RaiseEvent returns.
            DragCuePositionEventArgs e2 = new DragCuePositionEventArgs(DragDropManager.DragCuePositionEvent);
            this.draggedElement.RaiseEvent(e2);
            this.DragCueOffset = e2.DragCueOffset;
            // Same sum as in Show, now using the offset from the event, so the cue moves to where
            // the handlers placed it.
            this.adorner.Decorator.DragVisualOffset = new Point(this.DragVisualOffset.X + this.DragCueOffset.X, this.DragVisualOffset.Y + this.DragCueOffset.Y);

            // The element reference is no longer needed after the one request, so it is dropped.
            this.draggedElement = null;
        }

        /// <summary>
        /// An UIElementAdorner class.
        /// </summary>
        internal class UIElementAdorner : Adorner
        {
            /// <summary>
            /// The left offset.
            /// </summary>
            private double leftOffset;

            /// <summary>
            /// The top offset.
            /// </summary>
            private double topOffset;

            /// <summary>
            /// The uielement.
            /// </summary>
            private UIElement child;

            /// <summary>
            /// Initializes a new instance of the UIELementAdorner class.
            /// </summary>
            /// <param name="uiElement">
            /// The uielement.
            /// </param>
            /// <param name="owner">
            /// The owner.
            /// </param>
            public UIElementAdorner(UIElement uiElement, UIElement owner)
                : base(owner)
            {
                // The child is added as a visual child of the adorner, so the adorner measures,
                // arranges and renders it itself.
                this.child = uiElement;
                this.AddVisualChild(this.child);
            }

            /// <summary>
            /// Gets or sets the offset of the left value.
            /// </summary>
            public double LeftOffset
            {
                get
                {
                    return this.leftOffset;
                }

                set
                {
                    this.leftOffset = value;
                    this.UpdatePosition();
                }
            }

            /// <summary>
            /// Gets or sets the offset of the top value.
            /// </summary>
            public double TopOffset
            {
                get
                {
                    return this.topOffset;
                }

                set
                {
                    this.topOffset = value;
                    this.UpdatePosition();
                }
            }

            /// <summary>
            /// Gets the component of the adorner that is visible.
            /// </summary>
            protected UIElement AdornVisual
            {
                get
                {
                    return this.child;
                }
            }

            /// <summary>
            /// Gets the number of visual children of the adorner.
            /// </summary>
            protected override int VisualChildrenCount
            {
                get
                {
                    // Exactly one child is ever shown.
                    return 1;
                }
            }

            /// <summary>
            /// Gets the child visual of the adorner.
            /// </summary>
            /// <param name="index">
            /// The index of the child.
            /// </param>
            /// <returns>
            /// The Uielement child.
            /// </returns>
            protected override Visual GetVisualChild(int index)
            {
                // The index is not checked, since the count is always one.
                return this.child;
            }

            /// <summary>
            /// Override the measure to move around the visual tree.
            /// </summary>
            /// <param name="finalSize">
            /// The final size of the visual.
            /// </param>
            /// <returns>
            /// The desired size of the visual.
            /// </returns>
            protected override Size MeasureOverride(Size finalSize)
            {
                // The child gets the full available size, and the adorner takes whatever size the
                // child wants.
                this.child.Measure(finalSize);
                return this.child.DesiredSize;
            }

            /// <summary>
            /// Override the arrange to move around the visual tree.
            /// </summary>
            /// <param name="finalSize">
            /// The final size of the visual.
            /// </param>
            /// <returns>
            /// The final size of the visual.
            /// </returns>
            protected override Size ArrangeOverride(Size finalSize)
            {
                // The child is placed at the adorner's origin at its desired size; the on-screen
                // position comes from the transform in GetDesiredTransform, not from arranging.
                this.child.Arrange(new Rect(this.child.DesiredSize));
                return finalSize;
            }

            /// <summary>
            /// Overriden method for getting the desired transform.
            /// </summary>
            /// <param name="transform">
            /// The GeneralTransform to transform.
            /// </param>
            /// <returns>
            /// A GeneralTransform that represents the completed translate transform.
            /// </returns>
            public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
            {
                GeneralTransformGroup result = new GeneralTransformGroup();

                // The base transform is applied first and the translation after it, so the offsets
                // move the child on top of the adorned element's placement.
                result.Children.Add(base.GetDesiredTransform(transform));
                result.Children.Add(new TranslateTransform(this.leftOffset, this.topOffset));

                return result;
            }

            /// <summary>
            /// Updates the position of the visual.
            /// </summary>
            private void UpdatePosition()
            {
                // Offsets set before the adorner is in an adorner layer are only stored; they take
                // effect when the layer next evaluates the transform.
                AdornerLayer layer = this.Parent as AdornerLayer;
                if (layer != null)
                {
                    // Updating the adorned element makes the layer query GetDesiredTransform
                    // again, which moves the cue to the new offsets.
                    layer.Update(this.AdornedElement);
                }
            }
        }

        /// <summary>
        /// An Dragadorner class.
        /// </summary>
        private class DragAdorner : UIElementAdorner
        {
            /// <summary>
            /// Initializes a new instance of the DragAdorner class.
            /// </summary>
            /// <param name="dragVisual">
            /// The visual content.
            /// </param>
            /// <param name="owner">
            /// The uielemnent owner of the adorner.
            /// </param>
            public DragAdorner(object dragVisual, UIElement owner)
                : base(new DragDecorator(), owner)
            {
                // The dragged content is shown by a new DragDecorator, which is the adorner's only
                // visual child.
                this.Decorator.Content = dragVisual;
            }

            /// <summary>
            /// Gets the decorator that has been adorned.
            /// </summary>
            public DragDecorator Decorator
            {
                get
                {
                    // The cast always succeeds, since the constructor passes a DragDecorator as
                    // the child.
                    return (DragDecorator)this.AdornVisual;
                }
            }
        }
    }
}

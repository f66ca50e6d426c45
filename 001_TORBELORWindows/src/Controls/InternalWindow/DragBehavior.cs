/*
 * Moves an element by following the mouse, reporting each step to an IDragAware and handing the
 * resulting rectangle to a position callback. The constructor hooks mouse move, leave and
 * left-button-up on the element, and either captures the mouse at once or waits for the first move
 * or leave to try. Once the mouse is captured, each move offsets the initial rectangle by how far
 * the mouse has moved since the start, lets the aware object adjust it, and passes it on.
 * Button-up, lost capture or a failed capture all end up in FinishDrag, which unhooks everything
 * and clears the instance's references.
 */
namespace TORBELOR.Windows.Controls.InternalWindow
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using TORBELOR.Windows.Controls.Scopes;

    /// <summary>Represents a class that implements dragging behavior.</summary>
    public class DragBehavior
    {
        /// <summary>
        /// Guards TryBeginDrag: the capture attempt only runs while this flag is not active, and it
        /// runs inside a scope begun on the flag and disposed by the using block.
        /// </summary>
        private readonly IScopeFlag isCapturing = new SingleScopeFlag();

        private IDragAware aware;
        private UIElement element;

        /// <summary>
        /// Fixed when the drag is created; every move is measured against this rectangle and
        /// startMousePoint, not against the previous move.
        /// </summary>
        private Rect initialRect;

        private Action<Rect> positionUpdatedCallback;

        private MouseButtonEventHandler mouseLeftButtonUpHandler;
        private Point startMousePoint;
        
        private DragBehavior(
            UIElement element,
            IDragAware aware,
            Point globalMousePosition,
            Rect initialRect,
            Action<Rect> positionUpdatedCallback,
            bool forceCapture)
        {
            this.positionUpdatedCallback = positionUpdatedCallback;
            this.aware = aware;
            this.element = element;
            this.element.MouseMove += this.OnElementMouseMove;
            this.element.MouseLeave += this.OnElementMouseLeave;
            this.mouseLeftButtonUpHandler = this.OnElementMouseLeftButtonUp;
            // Registered with handledEventsToo set to true, so a button-up that a child element
            // already marked handled still ends the drag.
            this.element.AddHandler(UIElement.MouseLeftButtonUpEvent, this.mouseLeftButtonUpHandler, true);

            this.startMousePoint = globalMousePosition;
            this.initialRect = initialRect;

            // Without forceCapture nothing is captured yet; the first MouseMove or MouseLeave on
            // the element calls TryBeginDrag.
            if (forceCapture)
            {
                this.TryBeginDrag();
            }
        }

        /// <summary>Gets a value indicating whether this instance is dragging.</summary>
        public bool IsDragging { get; private set; }

        /// <summary>Starts a new <see cref="DragBehavior"/>.</summary>
        /// <param name="element">The element with mouse capture.</param>
        /// <param name="aware">The object that receives dragging handlers.</param>
        /// <param name="globalMousePosition">The mouse position in global coordinates.</param>
        /// <param name="initialRect">Initial position of the dragged element in global coordinates.</param>
        /// <param name="positionUpdatedCallback">Callback to change the position of the dragged element.</param>
        /// <param name="forceCapture">If true, force capture of the mouse. Used to create instances.</param>
        /// <returns>A new <see cref="DragBehavior"/>.</returns>
        public static DragBehavior BeginDrag(
            UIElement element,
            IDragAware aware,
            Point globalMousePosition,
            Rect initialRect,
            Action<Rect> positionUpdatedCallback,
            bool forceCapture)
        {
            return new DragBehavior(element, aware, globalMousePosition, initialRect, positionUpdatedCallback, forceCapture);
        }

        /// <summary>Starts a new <see cref="DragBehavior"/> for a <see cref="WindowBase"/>.</summary>
        /// <param name="window">The window to be dragged.</param>
        /// <param name="globalMousePosition">The mouse position in global coordinates.</param>
        /// <param name="forceCapture">If true, force capture of the mouse. Used to create instances.</param>
        /// <returns>A new <see cref="DragBehavior"/>.</returns>
        public static DragBehavior BeginDrag(WindowBase window, Point globalMousePosition, bool forceCapture)
        {
            // Only Left and Top are applied; the width and height in the rectangle from
            // OnDragDelta are ignored for a window.
            Action<Rect> setWindowPosition = rect =>
                {
                    window.Left = rect.Left;
                    window.Top = rect.Top;
                };

            // The window is passed both as the element that takes mouse capture and as the
            // IDragAware that receives the drag callbacks.
            return new DragBehavior(window, window, globalMousePosition, new Rect(window.Left, window.Top, window.Width, window.Height), setWindowPosition, forceCapture);
        }

        /// <summary>Finishes this <see cref="DragBehavior"/>.</summary>
        /// <param name="globalMousePosition">The mouse position on global coordinates.</param>
        /// <param name="isCancel">Indicates whether this instance is cancelled.</param>
        public void FinishDrag(Point globalMousePosition, bool isCancel)
        {
            if (this.element != null)
            {
                // Handlers, including LostMouseCapture, are removed before the capture is
                // released, so releasing it cannot call FinishDrag again as a cancel.
                this.element.MouseLeave -= this.OnElementMouseLeave;
                this.element.MouseMove -= this.OnElementMouseMove;
                this.element.RemoveHandler(UIElement.MouseLeftButtonUpEvent, this.mouseLeftButtonUpHandler);
                this.element.LostMouseCapture -= this.OnElementLostMouseCapture;
                this.element.ReleaseMouseCapture();
            }

            // OnDragEnd is raised only if the capture actually succeeded; a drag that never
            // started ends without notifying the aware object.
            if (this.IsDragging && this.aware != null)
            {
                this.aware.OnDragEnd(globalMousePosition, isCancel, false);
            }

            // With element and aware cleared, a second FinishDrag call unhooks nothing and raises
            // no callback.
            this.element = null;
            this.aware = null;
            this.IsDragging = false;
        }

        private static bool IsLogicalAncestorOf(DependencyObject ancestor, DependencyObject descendant)
        {
            // Walks up one level at a time, taking the logical parent and falling back to the
            // visual parent; because the step happens before the check, an element is not counted
            // as its own ancestor.
            do
            {
                descendant = LogicalTreeHelper.GetParent(descendant) ?? System.Windows.Media.VisualTreeHelper.GetParent(descendant);
            }
            while (ancestor != descendant && descendant != null);

            return ancestor == descendant;
        }

        private void OnElementLostMouseCapture(object sender, MouseEventArgs e)
        {
            this.FinishDrag(WindowHost.GetGlobalMousePosition(this.element, e), true);
        }

        private void OnElementMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.FinishDrag(WindowHost.GetGlobalMousePosition(this.element, e), false);
        }

        private void OnElementMouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.IsDragging)
            {
                this.TryBeginDrag();
            }
        }

        private void OnElementMouseMove(object sender, MouseEventArgs e)
        {
            if (!this.IsDragging)
            {
                this.TryBeginDrag();
            }
            else
            {
                var currentMousePosition = WindowHost.GetGlobalMousePosition(this.element, e);

                // Example: initialRect (100, 50, 300, 200), start (400, 120), current (430, 100)
                // gives X 130 and Y 30 before OnDragDelta may change it.
                var rect = this.initialRect;
                rect.X += currentMousePosition.X - this.startMousePoint.X;
                rect.Y += currentMousePosition.Y - this.startMousePoint.Y;
                rect = this.aware.OnDragDelta(currentMousePosition, this.initialRect, rect, false);

                if (this.positionUpdatedCallback != null)
                {
                    this.positionUpdatedCallback(rect);
                }
            }
        }

        private void TryBeginDrag()
        {
            var focusedElement = Mouse.Captured as FrameworkElement;

            // Capture may be taken if nobody holds it, this element already holds it, or the
            // holder is an ancestor of this element; any other holder makes the attempt fail.
            bool isValid = focusedElement == null || this.element == focusedElement || IsLogicalAncestorOf(focusedElement, this.element);

            if (!this.isCapturing.IsActive)
            {
                using (this.isCapturing.BeginScope())
                {
                    if (isValid && this.element.CaptureMouse())
                    {
                        this.IsDragging = true;
                        // LostMouseCapture is hooked only after capture succeeds, so losing
                        // capture later cancels the drag through OnElementLostMouseCapture.
                        element.LostMouseCapture += OnElementLostMouseCapture;
                        // OnDragStart receives the mouse position recorded at creation, not the
                        // position when capture was taken.
                        this.aware.OnDragStart(this.startMousePoint, false);
                    }
                    else
                    {
                        // A failed attempt cancels the whole behavior: handlers are removed and
                        // IsDragging stays false, so later mouse events no longer reach this
                        // instance.
                        this.FinishDrag(default(Point), true);
                    }
                }
            }
        }
    }
}

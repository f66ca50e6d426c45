/*
 * Starts drags from one element whose AllowDrag or AllowCapturedDrag is set. The mouse (through
 * the element's preview mouse events) and the finger (through TouchDraggableElement) report the
 * same three steps: a tap down records the start point, a move farther than the minimum drag
 * distance starts the drag, a tap up forgets the start point. Starting raises DragInitialize on
 * the element and, unless a handler cancels it, hands what the handlers set to
 * DragDropManager.DoDragDrop.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace TORBELOR.Windows.DragDrop
{
    internal class DragInitializer
    {
        private WeakReference elementReference;

        private Point startPoint;

        private bool isTapDown;

        /// <summary>
        /// Gets the element the drags start from, or null once it is gone.
        /// </summary>
        public UIElement Element
        {
            get { return this.elementReference != null ? this.elementReference.Target as UIElement : null; }
        }

        /// <summary>
        /// Listens to the element's mouse; the preview events are used so that a child that
        /// handles the button (a list item selecting itself) does not hide it.
        /// </summary>
        public void Initialize(UIElement element)
        {
            this.elementReference = new WeakReference(element);
            element.AddHandler(UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(this.OnMouseLeftButtonDown), true);
            element.AddHandler(UIElement.PreviewMouseMoveEvent, new MouseEventHandler(this.OnMouseMove), true);
            element.AddHandler(UIElement.PreviewMouseLeftButtonUpEvent, new MouseButtonEventHandler(this.OnMouseLeftButtonUp), true);
        }

        /// <summary>
        /// Records the start point, relative to the element.
        /// </summary>
        public void DragSourceTapDown(Point position, UIElement element)
        {
            this.startPoint = position;
            this.isTapDown = true;
        }

        /// <summary>
        /// Starts the drag once the pointer is farther from the start point than the minimum drag
        /// distance (TORBELOR.Windows.SystemParameters: 4 on either axis).
        /// </summary>
        public void DragSourceOnTapMove(Point position, UIElement element)
        {
            if (this.isTapDown &&
                (Math.Abs(position.X - this.startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                 Math.Abs(position.Y - this.startPoint.Y) > SystemParameters.MinimumVerticalDragDistance))
            {
                this.StartDrag();
            }
        }

        /// <summary>
        /// A touch that ends without a drag leaves touch-drag mode.
        /// </summary>
        public void DragSourceTapUp(UIElement element)
        {
            this.isTapDown = false;
            if (DragDropManager.DragOperation == null)
            {
                DragDropManager.IsInTouchDrag = false;
            }
        }

        public void StartDrag()
        {
            this.isTapDown = false;
            UIElement element = this.Element;
            if (element == null || DragDropManager.IsDragInProgress)
            {
                return;
            }

            DragInitializeEventArgs args = new DragInitializeEventArgs(DragDropManager.DragInitializeEvent, element, this.startPoint);
            element.RaiseEvent(args);
            if (args.Cancel)
            {
                DragDropManager.IsInTouchDrag = false;
                return;
            }

            DragDropKeyStates keyStates = DragDropManager.IsInTouchDrag ? DragDropKeyStates.None : DragDropKeyStates.LeftMouseButton;
            DragDropManager.DoDragDrop(element, args.Data, args.AllowedEffects, keyStates, args.DragVisual, args.RelativeStartPoint, args.DragVisualOffset);
        }

        private static bool IsDragAllowed(UIElement element)
        {
            return DragDropManager.GetAllowDrag(element) || DragDropManager.GetAllowCapturedDrag(element);
        }

        /// <summary>
        /// A descendant that holds the mouse, such as a pressed button or a scroll bar thumb, keeps
        /// an element with only AllowDrag from starting a drag.
        /// </summary>
        private static bool IsCapturedInside(UIElement element)
        {
            Visual captured = Mouse.Captured as Visual;
            return captured != null && captured != element && element.IsAncestorOf(captured);
        }

        /// <summary>
        /// Mouse events promoted from touch are left to the touch path (TouchDraggableElement).
        /// </summary>
        private static bool IsFromTouch(MouseEventArgs e)
        {
            return e.StylusDevice != null && e.StylusDevice.TabletDevice != null && e.StylusDevice.TabletDevice.Type == TabletDeviceType.Touch;
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UIElement element = this.Element;
            if (element != null && !IsFromTouch(e) && IsDragAllowed(element))
            {
                this.DragSourceTapDown(e.GetPosition(element), element);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            UIElement element = this.Element;
            if (element == null || IsFromTouch(e))
            {
                return;
            }

            if (e.LeftButton != MouseButtonState.Pressed)
            {
                this.isTapDown = false;
            }
            else if (IsDragAllowed(element) && (DragDropManager.GetAllowCapturedDrag(element) || !IsCapturedInside(element)))
            {
                this.DragSourceOnTapMove(e.GetPosition(element), element);
            }
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!IsFromTouch(e))
            {
                this.DragSourceTapUp(this.Element);
            }
        }
    }
}

/*
 * Lets a UIElement drive drag and drop through tap gestures. RegisterTouch wraps the owner and a
 * DragInitializer in a new instance and adds a TouchDragHandler to that instance's controller. Tap
 * down, move and up positions then go to the initializer, which starts the drag, and to
 * DragDropManager's current drag operation, which follows it. The owner and the initializer are
 * held through weak references, so this element does not keep them alive.
 */
using System;
using System.Windows;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows.Documents.Utils;
using TORBELOR.Windows.Input.Touch;
using TORBELOR.Windows.Input.Touch.Arguments;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.DragDrop
{
    internal class TouchDraggableElement : ITapTouchableElement, ITouchableElement, IStackCollectionElement
    {
        /// <summary>
        /// These are weak references, so once the owner or the initializer is collected, Target
        /// reads as null.
        /// </summary>
        private WeakReference ownerRef;
        private WeakReference initalizerRef;

        public UIElement Owner
        {
            get
            {
                return ownerRef.Target as UIElement;
            }
            set
            {
                if (ownerRef == null)
                {
                    ownerRef = new WeakReference(value);
                }
                else
                {
                    ownerRef.Target = value;
                }
            }
        }

        /// <summary>
        /// Each read checks the stored initializer. If it was collected or has no Element, a new
        /// DragInitializer is attached to Owner, initialized with it, stored here, and given its
        /// own touch registration through RegisterTouch.
        /// </summary>
        private DragInitializer Initializer
        {
            get
            {
                if (initalizerRef == null || !initalizerRef.IsAlive ||
                    (initalizerRef.Target as DragInitializer).Element == null)
                {
                    var dragInitializer = new DragInitializer();
                    DragDropManager.SetDragInitializer(Owner, dragInitializer);
                    dragInitializer.Initialize(Owner);
                    initalizerRef.Target = dragInitializer;
                    RegisterTouch(Owner, dragInitializer);
                }
                return initalizerRef.Target as DragInitializer;
            }
            // The setter only stores the reference, so RegisterTouch can assign an initializer
            // without running the getter's rebuild.
            set
            {
                if (initalizerRef == null)
                {
                    initalizerRef = new WeakReference(value);
                }
                else
                {
                    initalizerRef.Target = value;
                }
            }
        }

        public static void RegisterTouch(UIElement owner, DragInitializer initializer)
        {
            var touchElement = new TouchDraggableElement(owner) { Initializer = initializer };
            TouchHandlersController controller =
                TouchHandlersController.CreateTouchHandlersController(touchElement);

            controller.Handlers.Add(new TouchDragHandler(controller, touchElement));
        }

        public TouchDraggableElement(UIElement owner)
        {
            Owner = owner;
        }

        public void TapDown(System.Windows.Point position)
        {
            if (Initializer != null)
            {
                // Taps are forwarded only when the initializer's element allows dragging, either
                // normally or with capture.
                if (DragDropManager.GetAllowDrag(Initializer.Element) || DragDropManager.GetAllowCapturedDrag(Initializer.Element))
                {
                    Initializer.DragSourceTapDown(position, Owner);
                }
            }
        }

        public void TapMove(System.Windows.Point position)
        {
            // A drag is started only while none is in progress, and IsInTouchDrag is set before
            // the initializer sees the move.
            if (!DragDropManager.IsDragInProgress && Initializer != null)
            {
                if (DragDropManager.GetAllowDrag(Initializer.Element) || DragDropManager.GetAllowCapturedDrag(Initializer.Element))
                {
                    DragDropManager.IsInTouchDrag = true;
                    Initializer.DragSourceOnTapMove(position, Owner);
                }
            }
            // Once a drag operation exists, moves are forwarded to it when a root visual is
            // present and dragging is allowed.
            if (ApplicationHelper.RootVisual != null)
            {
                if (DragDropManager.GetAllowDrag(Initializer.Element) || DragDropManager.GetAllowCapturedDrag(Initializer.Element))
                {
                    if (DragDropManager.DragOperation != null)
                    {
                        DragDropManager.DragOperation.DragSourceTapMove(position, Owner);
                    }
                }
            }
        }

        public void TapUp(System.Windows.Point position)
        {
            if (Initializer != null)
            {
                if (DragDropManager.GetAllowDrag(Initializer.Element) || DragDropManager.GetAllowCapturedDrag(Initializer.Element))
                {
                    Initializer.DragSourceTapUp(Owner);
                }
            }
            // The running drag operation is told of the release whatever the allow flags say.
            if (DragDropManager.DragOperation != null)
            {
                DragDropManager.DragOperation.DragSourceTapUp(position, Owner);
            }
        }

        #region ITapTouchableElement Members

        public bool CanTap
        {
            get { return true; }
        }

        public bool CanTapAndMove
        {
            get { return true; }
        }

        /// <summary>
        /// The argument overloads unwrap the position and reuse the point-based methods above.
        /// </summary>
        public void TapDown(TapDownArguments args)
        {
            TapDown(args.Position);
        }

        public void TapMove(TapMoveArguments args)
        {
            TapMove(args.Position);
        }

        public void TapUp(TapUpArguments args)
        {
            TapUp(args.Position);
        }

        #endregion

        #region ITouchableElement Members

        /// <summary>
        /// Every position counts as inside, so the owner's whole area accepts touch.
        /// </summary>
        public bool IsTouchInside(System.Windows.Point position)
        {
            return true;
        }

        #endregion

        #region IStackCollectionElement Members

        public string Name
        {
            // The name is read from the owner cast to FrameworkElement.
            get { return (this.Owner as FrameworkElement).Name; }
        }

        #endregion
    }
}

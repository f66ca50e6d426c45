/*
 * Abstract base for the handlers that TouchHandlersController stacks. It stores the controller and
 * element given to its constructor and exposes them to subclasses. Name and the down, move and up
 * callbacks stay abstract. TouchInitialized does nothing here, so only handlers that react to a
 * new touch need to override it. ReleaseTouch lets a subclass drop the controller's capture of the
 * current handler.
 */
using System.Windows;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;
using TORBELOR.Windows.Documents.Utils;
using TORBELOR.Windows.Input.Touch.TouchableElements;

namespace TORBELOR.Windows.Input.Touch
{
    internal abstract class TouchHandlerBase : ITouchHandler, IStackCollectionElement
    {
        private readonly ITouchableElement element;
        private readonly TouchHandlersController controller;

        public abstract string Name { get; }

        public abstract void RegisterTouchDown(TouchHandlerArgs args);

        public abstract void RegisterTouchMove(TouchHandlerArgs args);

        public abstract void RegisterTouchUp(TouchHandlerArgs args);

        public TouchHandlerBase(TouchHandlersController controller, ITouchableElement touchableElement)
        {
            this.controller = controller;
            this.element = touchableElement;
        }

        protected TouchHandlersController Controller
        {
            get { return this.controller; }
        }

        protected ITouchableElement TouchableElement
        {
            get { return this.element; }
        }

        protected void ReleaseTouch()
        {
            this.Controller.ReleaseTouchCapture();
        }

        /// <summary>
        /// Leaving args untouched means a handler that does not override this never contributes to
        /// the controller's TouchInitialized result.
        /// </summary>
        public virtual void TouchInitialized(TouchHandlerArgs args)
        {
        }
    }
}

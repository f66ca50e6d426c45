/*
 * Event data for DragDropManager's DragInitialize event, raised on an element whose AllowDrag is
 * set once the pointer has moved far enough with the button or finger down. Handlers fill in the
 * data, allowed effects and drag visual, or set Cancel to keep the drag from starting.
 */
namespace TORBELOR.Windows.DragDrop
{
    using System;
    using System.Windows;

    /// <summary>
    /// Provides information for the DragInitialize event.
    /// </summary>
    public sealed class DragInitializeEventArgs : RadRoutedEventArgs
    {
        internal DragInitializeEventArgs(RoutedEvent routedEvent, object source, Point relativeStartPoint)
            : base(routedEvent, source)
        {
            this.RelativeStartPoint = relativeStartPoint;
            this.AllowedEffects = DragDropEffects.All;
        }

        /// <summary>
        /// Gets or sets the data to drag.
        /// </summary>
        public object Data { get; set; }

        /// <summary>
        /// Gets or sets the effects the drag allows; All by default.
        /// </summary>
        public DragDropEffects AllowedEffects { get; set; }

        /// <summary>
        /// Gets or sets the content shown under the pointer while dragging.
        /// </summary>
        public object DragVisual { get; set; }

        /// <summary>
        /// Gets or sets the offset of the drag visual.
        /// </summary>
        public Point DragVisualOffset { get; set; }

        /// <summary>
        /// Gets the point where the drag started, relative to the element the event is raised on.
        /// </summary>
        public Point RelativeStartPoint { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the drag should not start.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// Casts to DragInitializeEventHandler, so a handler of any other delegate type throws
        /// InvalidCastException.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((DragInitializeEventHandler)genericHandler).Invoke(genericTarget, this);
        }
    }
}

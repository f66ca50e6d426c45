/*
 * Event data for DragDropManager's DragEnter, DragOver, DragLeave and Drop events. A mouse drag
 * fills it from the platform's drag event, and a touch drag from the running DragOperation. A
 * handler sets Effects to tell the drag source which drop it accepts.
 */
namespace TORBELOR.Windows.DragDrop
{
    using System;
    using System.Windows;

    /// <summary>
    /// Provides information for the DragEnter, DragOver, DragLeave and Drop events.
    /// </summary>
    public sealed class DragEventArgs : RadRoutedEventArgs
    {
        private readonly Func<IInputElement, Point> getPosition;

        internal DragEventArgs(RoutedEvent routedEvent, object originalSource, object data, DragDropEffects allowedEffects, DragDropEffects effects, DragDropKeyStates keyStates, Func<IInputElement, Point> getPosition)
            : base(routedEvent, originalSource)
        {
            this.Data = data;
            this.AllowedEffects = allowedEffects;
            this.Effects = effects;
            this.KeyStates = keyStates;
            this.getPosition = getPosition;
        }

        /// <summary>
        /// Gets the dragged data: the platform's data object in a mouse drag, the data given to
        /// DoDragDrop in a touch drag.
        /// </summary>
        public object Data { get; private set; }

        /// <summary>
        /// Gets the effects the drag source allows.
        /// </summary>
        public DragDropEffects AllowedEffects { get; private set; }

        /// <summary>
        /// Gets or sets the effect of a drop at the current position.
        /// </summary>
        public DragDropEffects Effects { get; set; }

        /// <summary>
        /// Gets the state of the modifier keys and mouse buttons.
        /// </summary>
        public DragDropKeyStates KeyStates { get; private set; }

        /// <summary>
        /// Gets the drag position relative to the given element.
        /// </summary>
        public Point GetPosition(IInputElement relativeTo)
        {
            return this.getPosition(relativeTo);
        }

        /// <summary>
        /// Casts to DragEventHandler, so a handler of any other delegate type throws
        /// InvalidCastException.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((DragEventHandler)genericHandler).Invoke(genericTarget, this);
        }
    }
}

/*
 * Wraps a platform QueryContinueDrag event in the layer's own routed-event arguments. The copying
 * constructor carries over the action, escape flag, key states, handled state and source, and
 * remaps the preview and bubbling events to DragDropManager's own. A second constructor builds the
 * arguments from values. Action is the only value a handler can change, and every assignment,
 * including those in both constructors, passes through DragDropManager.IsValidDragAction.
 * EscapePressed and KeyStates are fixed once the arguments are built.
 */
namespace TORBELOR.Windows.DragDrop
{
    using System;
    using System.Windows;

    /// <summary>
    /// Provides information for QueryContinueDrag event.
    /// </summary>
    public sealed class QueryContinueDragEventArgs : RadRoutedEventArgs
    {
        internal QueryContinueDragEventArgs(System.Windows.QueryContinueDragEventArgs e)
            : base(e.RoutedEvent, e.OriginalSource)
        {
            // Goes through the validating setter, so an action that DragDropManager rejects makes
            // this constructor throw ArgumentException.
            this.Action = e.Action;
            this.EscapePressed = e.EscapePressed;
            this.KeyStates = e.KeyStates;
            // Any routed event other than these two keeps the one passed to the base constructor.
            if (e.RoutedEvent == DragDrop.PreviewQueryContinueDragEvent)
            {
                this.RoutedEvent = DragDropManager.PreviewQueryContinueDragEvent;
            }
            else if (e.RoutedEvent == DragDrop.QueryContinueDragEvent)
            {
                this.RoutedEvent = DragDropManager.QueryContinueDragEvent;
            }
            this.Handled = e.Handled;
            this.Source = e.Source;
        }

        /// <summary>
        /// Only action is checked; escapePressed and dragDropKeyStates are stored as given.
        /// </summary>
        internal QueryContinueDragEventArgs(DragAction action, bool escapePressed, DragDropKeyStates dragDropKeyStates)
        {
            this.Action = action;
            this.EscapePressed = escapePressed;
            this.KeyStates = dragDropKeyStates;
        }

        /// <summary>
        /// Backing field for Action, written only after the setter's check passes.
        /// </summary>
        private DragAction action;

        /// <summary>
        /// Instructs a DragSource what it should do. 
        /// If left unchanged, a default action will be picked.
        /// <see cref="DragAction"/>
        /// </summary>
        public DragAction Action
        {
            get
            {
                return this.action;
            }
            set
            {
                if(!DragDropManager.IsValidDragAction(value))
                {
                    // The check runs before the assignment, so a rejected value leaves the
                    // previous action in place.
                    throw new ArgumentException("Invalid DragAction");
                }
                this.action = value;
            }
        }

        /// <summary>
        /// Indicator of whether escape was pressed 
        /// (during the course of the drag operation)
        /// </summary>
        public bool EscapePressed { get; private set; }

        /// <summary>
        /// Specifies the new state of the Key and Mouse Buttons 
        /// <see cref="DragDropKeyStates"/>
        /// </summary>
        public DragDropKeyStates KeyStates { get; private set; }

        /// <summary>
        /// Casts to QueryContinueDragEventHandler, so a handler of any other delegate type throws
        /// InvalidCastException.
        /// </summary>
        protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        {
            ((QueryContinueDragEventHandler)genericHandler).Invoke(genericTarget, this);
        }
    }
}

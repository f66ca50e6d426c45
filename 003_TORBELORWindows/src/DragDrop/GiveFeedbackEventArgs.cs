/*
 * Wraps a platform GiveFeedback event in the layer's own routed-event arguments. One constructor
 * copies the effects, default-cursor flag, handled state and source from the platform arguments
 * and swaps the routed event for the matching DragDropManager event. The other builds the
 * arguments straight from values. A handler may call SetCursor to hand back a replacement cursor,
 * which the layer reads through the internal Cursor property.
 */
namespace TORBELOR.Windows.DragDrop
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Provides information for the GiveFeedback event.
    /// </summary>
    public sealed class GiveFeedbackEventArgs : RadRoutedEventArgs
    {
        private System.Windows.DragDropEffects effects;
        private System.Windows.Input.Cursor cur;

        internal GiveFeedbackEventArgs(System.Windows.GiveFeedbackEventArgs e)
            : base(e.RoutedEvent, e.OriginalSource)
        {
            this.effects = e.Effects;
            this.UseDefaultCursors = e.UseDefaultCursors;
            // Only the preview and bubbling GiveFeedback events are remapped; any other routed
            // event keeps the one given to the base constructor.
            if (e.RoutedEvent == DragDrop.PreviewGiveFeedbackEvent)
            {
                this.RoutedEvent = DragDropManager.PreviewGiveFeedbackEvent;
            }
            else if (e.RoutedEvent == DragDrop.GiveFeedbackEvent)
            {
                this.RoutedEvent = DragDropManager.GiveFeedbackEvent;
            }
            this.Handled = e.Handled;
            this.Source = e.Source;
        }

        /// <summary>
        /// Builds arguments from plain values; no routed event, handled state or source is set
        /// here.
        /// </summary>
        internal GiveFeedbackEventArgs(DragDropEffects effects, bool useDefaultCursors)
        {
            this.effects = effects;
            this.UseDefaultCursors = useDefaultCursors;
        }

        /// <summary>
        /// Indicates the drop types and visual appearance for feedback.
        /// <see cref="DragDropEffects"/>
        /// </summary>
        public DragDropEffects Effects
        {
            get
            {
                return this.effects;
            }
        }

        /// <summary>
        /// Represents whether the source of a drag event should
        /// apply its default cursors.
        /// </summary>
        public bool UseDefaultCursors { get; set; }

        /// <summary>
        /// Stays null until SetCursor is called.
        /// </summary>
        internal Cursor Cursor
        {
            get
            {
                return this.cur;
            }
        }

        /// <summary>
        /// Used in the case of replacing the DragSource's cursors.
        /// </summary>
        public void SetCursor(Cursor cursor)
        {
            // Stores the cursor exactly as given, null included.
            this.cur = cursor;
        }

        /// <summary>
        /// Casts to GiveFeedbackEventHandler, so a handler of any other delegate type throws
        /// InvalidCastException.
        /// </summary>
        protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        {
            ((GiveFeedbackEventHandler)genericHandler).Invoke(genericTarget, this);
        }
    }
}

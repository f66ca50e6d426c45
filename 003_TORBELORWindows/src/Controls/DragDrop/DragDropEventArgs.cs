/*
 * Event data of the DragInfo and DropInfo events, and the base of the query events' data: the
 * options of the running drag.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Provides the options of the running drag to RadDragAndDropManager's events.
    /// </summary>
    public class DragDropEventArgs : RadRoutedEventArgs
    {
        public DragDropEventArgs(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source)
        {
            this.Options = options;
        }

        /// <summary>
        /// Gets the options of the running drag.
        /// </summary>
        public DragDropOptions Options { get; private set; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((EventHandler<DragDropEventArgs>)genericHandler)(genericTarget, this);
        }
    }
}

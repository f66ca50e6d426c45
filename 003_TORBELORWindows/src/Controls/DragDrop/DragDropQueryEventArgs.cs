/*
 * Event data of the DragQuery and DropQuery events; handlers answer through QueryResult.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// Asks the source or the destination of a drag whether it may go on.
    /// </summary>
    public class DragDropQueryEventArgs : DragStatusInfo
    {
        /// <summary>
        /// The unanswered query a provider reports when there is nothing to ask.
        /// </summary>
        public static readonly DragDropQueryEventArgs EmptyArgs = new DragDropQueryEventArgs(null, null, null);

        public DragDropQueryEventArgs(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source, options)
        {
        }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((EventHandler<DragDropQueryEventArgs>)genericHandler)(genericTarget, this);
        }
    }
}

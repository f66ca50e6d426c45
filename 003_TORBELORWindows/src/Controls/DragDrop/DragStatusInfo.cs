/*
 * The answer of a query event: whether the drag (or the drop) may go on. Null means unanswered.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// The options of the running drag with the answer the handlers gave.
    /// </summary>
    public class DragStatusInfo : DragDropEventArgs
    {
        public DragStatusInfo(RoutedEvent routedEvent, object source, DragDropOptions options)
            : base(routedEvent, source, options)
        {
        }

        /// <summary>
        /// Gets or sets the handlers' answer: true allows, false refuses, null is unanswered.
        /// </summary>
        public bool? QueryResult { get; set; }
    }
}

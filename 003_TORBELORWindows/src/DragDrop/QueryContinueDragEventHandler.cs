/*
 * Handler signature taking the sender and a QueryContinueDragEventArgs.
 */
namespace TORBELOR.Windows.DragDrop
{
    public delegate void QueryContinueDragEventHandler(object sender, QueryContinueDragEventArgs e);
}

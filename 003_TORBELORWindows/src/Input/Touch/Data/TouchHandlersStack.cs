/*
 * A stack of touch handlers; all behaviour comes from StackCollection.
 */
using TORBELOR.Windows.Documents.Utils;

namespace TORBELOR.Windows.Input.Touch.Data {
    internal class TouchHandlersStack : StackCollection<ITouchHandler> {
    }
}

/*
 * A stack of touchable elements; all behaviour comes from StackCollection.
 */
using TORBELOR.Windows.Documents.Utils;
using TORBELOR.Windows.Input.Touch;

namespace TORBELOR.Windows.Input.Touch.Data {
    internal class TouchableElementsStack : StackCollection<ITouchableElement> {
    }
}

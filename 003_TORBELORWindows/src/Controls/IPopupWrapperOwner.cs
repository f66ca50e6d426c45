/*
 * The owner decides, from each event's original source, whether mouse presses, releases or focus
 * changes close the popup, and whether to recapture the mouse.
 */
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
    interface IPopupWrapperOwner
    {
        bool ShouldCloseOnMouseButtonDown(System.Windows.UIElement eventOriginalSource);
        bool ShouldCloseOnMouseButtonUp(System.Windows.UIElement eventOriginalSource);
        bool ShouldCloseOnKeyboardFocusWithinChanged(System.Windows.UIElement eventOriginalSource);
        bool ShouldRecaptureMouse(System.Windows.DependencyObject eventOriginalSource);
    }
}

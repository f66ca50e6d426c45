/*
 * Static focus queries over WPF's FocusManager and the UIElement keyboard-focus flags.
 */
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    public class FocusManagerHelper
    {
        /// <summary>
        /// Returns the logical focus of the focus scope that encloses the element, which can differ
        /// from the element that has keyboard focus.
        /// </summary>
        public static IInputElement GetFocusedElement(DependencyObject element)
        {
            return System.Windows.Input.FocusManager.GetFocusedElement(System.Windows.Input.FocusManager.GetFocusScope(element));
        }

        internal static bool IsKeyboardFocused(System.Windows.UIElement element)
        {
            return element.IsKeyboardFocused;
        }

        internal static bool IsKeyboardFocusWithin(System.Windows.UIElement element)
        {
            return element.IsKeyboardFocusWithin;
        }
    }
}

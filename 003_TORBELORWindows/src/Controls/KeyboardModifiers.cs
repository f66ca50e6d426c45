/*
 * Reports whether Control, Shift or Alt is held, masking Keyboard.Modifiers afresh on each read,
 * with nothing cached.
 */
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The modifier keys held at the moment of the call.
    /// </summary>
    public static class KeyboardModifiers
    {
        public static bool IsControlDown
        {
            // The mask keeps this true while other modifiers, such as Shift, are held too.
            get { return (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control; }
        }

        public static bool IsShiftDown
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift; }
        }

        public static bool IsAltDown
        {
            get { return (Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt; }
        }
    }
}

using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Reads the modifier keys through replaceable delegates, so a selection behavior can be given
    /// another source of key states than the keyboard.
    /// </summary>
    public class KeyboardModifiersState
    {
        public Func<bool> IsControlDown { get; set; }

        public Func<bool> IsShiftDown { get; set; }

        public Func<bool> IsAltDown { get; set; }
    }
}

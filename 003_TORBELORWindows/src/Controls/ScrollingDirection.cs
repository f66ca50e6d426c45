using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The directions in which a drag scrolls its container; a drag near a corner scrolls two ways.
    /// </summary>
    [Flags]
    public enum ScrollingDirection
    {
        None = 0,
        Left = 1,
        Up = 2,
        Right = 4,
        Down = 8
    }
}

/*
 * Bit flags marking which scroll values changed; None means no change.
 */
namespace TORBELOR.Windows.Controls.Carousel
{
    using System;

    [Flags]
    internal enum ScrollDataChanges
    {
        None = 0x0,
        Extent = 0x1,
        Viewport = 0x2,
        Offset = 0x4,
    }
}

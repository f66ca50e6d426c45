/*
 * Single-bit values meant to be OR-ed together, though the enum is not marked Flags.
 */
namespace TORBELOR.Windows.Controls.InternalWindow.Standard
{
    internal enum WVR : int
    {
        ALIGNTOP       = 0x0010,
        ALIGNLEFT      = 0x0020,
        ALIGNBOTTOM    = 0x0040,
        ALIGNRIGHT     = 0x0080,
        HREDRAW        = 0x0100,
        VREDRAW        = 0x0200,
        VALIDRECTS     = 0x0400,
        /// <summary>
        /// 0x0300, which is VREDRAW 0x0200 OR HREDRAW 0x0100.
        /// </summary>
        REDRAW         = (VREDRAW | HREDRAW),
    }
}

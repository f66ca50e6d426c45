/*
 * Bit flags for the WTA_OPTIONS fields, one bit per option.
 */
namespace TORBELOR.Windows.Controls.InternalWindow.Standard
{
    using System;

    [Flags]
    internal enum WTNCA : uint
    {
        NODRAWCAPTION       = 0x00000001,
        NODRAWICON          = 0x00000002,
        NOSYSMENU           = 0x00000004,
        NOMIRRORHELP        = 0x00000008,
        /// <summary>
        /// Union of all four bits, 0x0F.
        /// </summary>
        VALIDBITS           = NODRAWCAPTION | NODRAWICON | NOMIRRORHELP | NOSYSMENU
    }
}

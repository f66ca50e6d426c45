/*
 * Mirrors a native options layout: two four-byte WTNCA fields, eight bytes in all.
 */
namespace TORBELOR.Windows.Controls.InternalWindow.Standard
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Explicit)]
    internal struct WTA_OPTIONS
    {
        /// <summary>
        /// Equals field offsets 0 and 4, plus four bytes.
        /// </summary>
        public const uint Size = 8;

        [FieldOffset(0)]
        public WTNCA dwFlags;
        [FieldOffset(4)]
        public WTNCA dwMask;
    }
}

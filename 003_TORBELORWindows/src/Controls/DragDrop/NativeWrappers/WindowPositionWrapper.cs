/*
 * Moves a window by its handle and reads the cursor, in screen pixels, through user32; a drag cue
 * window follows the pointer with them while the system runs a native drag.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace TORBELOR.Windows.Controls.DragDrop.NativeWrappers
{
    /// <summary>
    /// Window placement calls of the Windows API.
    /// </summary>
    internal static class WindowPositionWrapper
    {
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, [MarshalAs(UnmanagedType.Bool)] bool repaint);

        /// <summary>
        /// Gets the cursor position on the screen.
        /// </summary>
        internal static Point GetCursorPosition()
        {
            POINT point;
            GetCursorPos(out point);
            return new Point(point.X, point.Y);
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT point);

        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }
    }
}

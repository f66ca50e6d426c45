/*
 * Gives a shown window the extended styles that keep it out of the way: mouse input and drop
 * targeting pass through it (transparent, layered), it never takes activation and it is left out
 * of the task switcher.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace TORBELOR.Windows.Controls.DragDrop.NativeWrappers
{
    /// <summary>
    /// Window style calls of the Windows API.
    /// </summary>
    internal static class NativeWindowStyleWrapper
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TRANSPARENT = 0x00000020;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_LAYERED = 0x00080000;
        private const int WS_EX_NOACTIVATE = 0x08000000;

        /// <summary>
        /// Makes the window, which must have a handle, transparent to the mouse and never active.
        /// </summary>
        internal static void SetTransparentStyle(Window window)
        {
            IntPtr handle = new WindowInteropHelper(window).Handle;
            int style = GetWindowLong(handle, GWL_EXSTYLE);
            SetWindowLong(handle, GWL_EXSTYLE, style | WS_EX_TRANSPARENT | WS_EX_TOOLWINDOW | WS_EX_LAYERED | WS_EX_NOACTIVATE);
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern int SetWindowLong(IntPtr hWnd, int index, int newLong);
    }
}

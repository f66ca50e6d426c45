/*
 * Shows the wait cursor on an element while a synchronous action runs, then restores the earlier
 * cursor in a finally block even if the action throws. If the action set a cursor other than Wait,
 * that cursor is left in place.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    internal static class CursorManager
    {
        internal static void PerformTimeConsumingOperation(FrameworkElement frameworkElement, Action action)
        {
            Cursor originalCursor = frameworkElement.Cursor;
            frameworkElement.Cursor = Cursors.Wait;
            try
            {
                action();
            }
            finally
            {

                if (frameworkElement.Cursor == Cursors.Wait)
                {
                    frameworkElement.Cursor = originalCursor;
                }
            }

        }

    }

}

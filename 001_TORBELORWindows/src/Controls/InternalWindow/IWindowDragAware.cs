/*
 * Adds to the drag and click callbacks what a host reads from its window: owner and owner handle,
 * z-index, position, startup location, close attempts, closed handler and root size changes.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal interface IWindowDragAware : IDragAware, IClickAware
    {
        DependencyObject GetOwner();

        int GetZIndex();

        double Left { get; }

        double Top { get; }

        WindowStartupLocation WindowStartupLocation { get; }

        bool TryClose(bool shouldCloseHost);

        EventHandler<WindowClosedEventArgs> Closed { get; set; }

        void RootVisualSizeChanged();

        IntPtr GetOwnerHandle();
    }
}

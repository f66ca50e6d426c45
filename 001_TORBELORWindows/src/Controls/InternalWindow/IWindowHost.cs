/*
 * Hosts a window passed to Setup; opens it modal or modeless, raises and closes it, and reports
 * bounds and z-index.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal interface IWindowHost : IDragAware, IClickAware
    {
        void Setup(IWindowDragAware window);

        Rect GetNormalSizeAndPosition();

        void Open(bool isModal);
        
        void BringToFront();

        void Close();

        int ZIndex { get; }

        bool ShouldActivateOnFocus { get; }
    }
}

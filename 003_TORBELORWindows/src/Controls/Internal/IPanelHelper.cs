using System.Collections;
using System.Windows;

namespace TORBELOR.Windows.Controls.Internal
{
    /// <summary>
    /// The children and sizes of a list's items panel, as the keyboard paging helpers read them.
    /// </summary>
    internal interface IPanelHelper
    {
        IList Children { get; }

        double Width { get; }

        double Height { get; }

        Size DesiredSizeAt(int index);

        Rect GetLayoutSlot(FrameworkElement item);
    }
}

using System.Windows;

namespace TORBELOR.Windows.Controls.Internal
{
    /// <summary>
    /// Answers paging and scroll-into-view questions for one kind of items panel: the index a page
    /// up or down lands on, the scroll offsets that bring an index into view, and the current
    /// offsets in pixels for touch scrolling.
    /// </summary>
    internal interface IPanelKeyboardHelper
    {
        IPanelHelper PanelHelper { get; set; }

        int GetPageUpIndex(int fromIndex);

        int GetPageDownIndex(int fromIndex);

        Point GetOffsets(int index);

        double GetVerticalOffsetForTouch();

        double GetHorizontalOffsetForTouch();
    }
}

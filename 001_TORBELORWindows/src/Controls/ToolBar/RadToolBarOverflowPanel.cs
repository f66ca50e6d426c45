/*
 * A StackPanel that creates its children collection with no logical parent, so added elements do
 * not become its logical children.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.ToolBar
{
    public class RadToolBarOverflowPanel : StackPanel
    {
        protected override UIElementCollection CreateUIElementCollection(FrameworkElement logicalParent)
        {
            return base.CreateUIElementCollection(null);
        }
    }
}

using System.Windows.Controls;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A wrap panel for list items; lists that host it page through it with the wrap panel helper.
    /// </summary>
    public class RadWrapPanel : WrapPanel
    {
    }
}

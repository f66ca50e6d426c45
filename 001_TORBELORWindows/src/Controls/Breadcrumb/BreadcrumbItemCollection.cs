using System.Collections.ObjectModel;

namespace TORBELOR.Windows.Controls.Breadcrumb
{
    /// <summary>
    /// The child items of a breadcrumb item.
    /// </summary>
    public class BreadcrumbItemCollection : ObservableCollection<object>
    {
    }
}

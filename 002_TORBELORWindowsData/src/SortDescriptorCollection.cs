/*
 * Observable collection of sort descriptors with no behavior beyond its base.
 */
namespace TORBELOR.Windows.Data
{
    public class SortDescriptorCollection : ObservableItemCollection<ISortDescriptor>
    {
    }
}

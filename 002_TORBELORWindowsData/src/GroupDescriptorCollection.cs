/*
 * An observable collection of group descriptors that adds no members of its own.
 */
namespace TORBELOR.Windows.Data
{
    public class GroupDescriptorCollection : ObservableItemCollection<IGroupDescriptor>
    {
    }
}

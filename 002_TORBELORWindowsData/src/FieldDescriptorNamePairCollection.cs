using System.Collections.ObjectModel;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a strongly typed collection of <see cref="FieldDescriptorNamePair"/> instances.
    /// </summary>
    public class FieldDescriptorNamePairCollection : ObservableCollection<FieldDescriptorNamePair>
    {
    }
}

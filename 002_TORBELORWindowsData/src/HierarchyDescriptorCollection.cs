namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// The HierarchyDescriptorCollection class contains hierarchy level
    /// descriptors.
    /// </summary>
    public class HierarchyDescriptorCollection : ObservableItemCollection<HierarchyDescriptor>
    {
        /// <summary>
        /// Initializes a new instance of the HierarchyDescriptorCollection class.
        /// </summary>
        public HierarchyDescriptorCollection()
            : base()
        {
        }
    }
}

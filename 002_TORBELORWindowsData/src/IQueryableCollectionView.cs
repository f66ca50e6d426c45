/*
 * A view whose filtering, sorting and grouping are driven by descriptor collections.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a collection view that filters, sorts and groups through descriptors.
    /// </summary>
    public interface IQueryableCollectionView
    {
        /// <summary>
        /// Gets the filter descriptors of the view.
        /// </summary>
        CompositeFilterDescriptorCollection FilterDescriptors { get; }

        /// <summary>
        /// Gets the group descriptors of the view.
        /// </summary>
        GroupDescriptorCollection GroupDescriptors { get; }

        /// <summary>
        /// Gets the sort descriptors of the view.
        /// </summary>
        SortDescriptorCollection SortDescriptors { get; }
    }
}

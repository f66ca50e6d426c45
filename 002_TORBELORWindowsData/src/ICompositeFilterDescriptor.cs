/*
 * A filter made of child filters joined by a logical operator.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a filtering descriptor which serves as a container for one or more child filtering descriptors.
    /// </summary>
    public interface ICompositeFilterDescriptor : IFilterDescriptor
    {
        /// <summary>
        /// Gets or sets the logical operator used for composing of <see cref="FilterDescriptors"/>.
        /// </summary>
        FilterCompositionLogicalOperator LogicalOperator { get; set; }

        /// <summary>
        /// Gets the filter descriptors that will be used for composition.
        /// </summary>
        FilterDescriptorCollection FilterDescriptors { get; }
    }
}

/*
 * A master-detail relation of a table definition.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a relation between a master and its details.
    /// </summary>
    public interface IRelation
    {
        /// <summary>
        /// Gets or sets the name of the relation.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the relation points back to the same table.
        /// </summary>
        bool IsSelfReference { get; set; }
    }
}

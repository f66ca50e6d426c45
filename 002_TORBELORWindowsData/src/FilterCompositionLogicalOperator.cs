/*
 * How the children of a composite filter are joined.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Logical operator used for filter descriptor composition.
    /// </summary>
    public enum FilterCompositionLogicalOperator
    {
        /// <summary>
        /// Combines filters with logical AND.
        /// </summary>
        And,

        /// <summary>
        /// Combines filters with logical OR.
        /// </summary>
        Or
    }
}

/*
 * Anything that carries aggregate functions to evaluate for its groups.
 */
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Provides aggregate functions.
    /// </summary>
    public interface IAggregateFunctionsProvider
    {
        /// <summary>
        /// Gets the aggregate functions.
        /// </summary>
        IEnumerable<AggregateFunction> AggregateFunctions { get; }
    }
}

using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Defines a search contract for searching single items or items matched
    /// by a predicate using a value retriever for forming a whole item string.
    /// </summary>
    public interface IItemSearchControl
    {
        /// <summary>
        /// Initiates the search for a certain result.
        /// </summary>
		/// <param name="match">The predicate to match an item.</param>
		/// <param name="valueRetriever">The optional value retriever for retrieving the values.</param>
		/// <returns>The matched item in the presented values path.</returns>
        object FindItem(Predicate<object> match, IValueRetriever valueRetriever);

        /// <summary>
        /// Initiates the search for a certain result.
        /// </summary>
		/// <param name="match">The predicate to match the items.</param>
        /// <param name="valueRetriever">The optional value retriever for retrieving the values.</param>
		/// <returns>The matched items with their indexes in the presented values path.</returns>
        IEnumerable<IItemSearchResult> FindItems(Predicate<object> match, IValueRetriever valueRetriever);
    }
}

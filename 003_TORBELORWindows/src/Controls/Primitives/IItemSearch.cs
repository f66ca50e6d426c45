/*
 * Searches items by predicate and returns either one item or a sequence of results.
 */
using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls.Primitives
{
    internal interface IItemSearch
    {
        object GetValue(object item);
        object FindItem(Predicate<object> match);
        IEnumerable<IItemSearchResult> FindItems(Predicate<object> match);
    }
}

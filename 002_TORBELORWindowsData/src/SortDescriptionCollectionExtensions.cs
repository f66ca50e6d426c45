/*
 * Converts a SortDescriptionCollection into a new list of SortDescriptors in the same order;
 * entries whose property name is null or empty become null items.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal static class SortDescriptionCollectionExtensions
    {
        public static IList<SortDescriptor> ToSortDescriptorList( this SortDescriptionCollection collection )
        {
            var list = new List<SortDescriptor>();
            collection.ToList().ForEach( c => list.Add( c.AsSortDescriptor() ) );
            return list;
        }
    }
}

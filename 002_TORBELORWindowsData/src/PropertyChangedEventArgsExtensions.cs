/*
 * Tells whether a property change concerns paging, that is a property of IPagedCollectionView.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal static class PropertyChangedEventArgsExtensions
    {
        internal static readonly IEnumerable<string> PagedCollectionViewPropertyNames =
            typeof(IPagedCollectionView).GetProperties().Select(p => p.Name).ToList();

        internal static bool IsPagedCollectionViewProperty(this PropertyChangedEventArgs args)
        {
            return PagedCollectionViewPropertyNames.Contains(args.PropertyName);
        }
    }
}

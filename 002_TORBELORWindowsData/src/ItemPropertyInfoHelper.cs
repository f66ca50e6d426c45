/*
 * Describes the properties of a view's items for controls that generate fields from them, in the
 * order their DisplayAttribute gives (unordered properties last, in their own order).
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal static class ItemPropertyInfoHelper
    {
        internal static IEnumerable<ItemPropertyInfo> CreateItemProperties(QueryableCollectionView view)
        {
            var listTypeData = ListBindingHelper.GetListItemProperties(view.SourceCollection);
            if (listTypeData == null || listTypeData.PropertyDescriptors == null)
            {
                return null;
            }

            var properties = listTypeData.PropertyDescriptors.Cast<PropertyDescriptor>()
                .Select(d => new ItemPropertyInfo(d.Name, d.PropertyType, d))
                .OrderBy(i => i, ItemPropertyInfoOrderComparer.Instance)
                .ToList();
            view.ItemPropertiesAreInitialized = properties.Count > 0;
            return properties;
        }
    }
}

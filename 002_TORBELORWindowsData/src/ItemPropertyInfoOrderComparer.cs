/*
 * Orders ItemPropertyInfo values by their Order() value through one shared comparer, so that items
 * with an explicit order come before items that have none.
 */
namespace TORBELOR.Windows.Data
{
    using System.Collections.Generic;
    using System.ComponentModel;

    internal sealed class ItemPropertyInfoOrderComparer : IComparer<ItemPropertyInfo>
    {
        const int DefaultColumnDisplayOrder = 10000;

        public static ItemPropertyInfoOrderComparer Instance
        {
            get; private set;
        }

        /// <summary>
        /// The static constructor creates the only instance, and the private constructor stops code
        /// outside the class from making others.
        /// </summary>
        static ItemPropertyInfoOrderComparer()
        {
            ItemPropertyInfoOrderComparer.Instance = new ItemPropertyInfoOrderComparer();
        }

        ItemPropertyInfoOrderComparer()
        {
        }

        public int Compare(ItemPropertyInfo x, ItemPropertyInfo y)
        {
            // A missing order counts as 10000. For example, orders 3 and none compare as 3 against
            // 10000, which gives a negative result, so the first item sorts earlier.
            return Comparer<int>.Default.Compare(x.Order().GetValueOrDefault(DefaultColumnDisplayOrder), y.Order().GetValueOrDefault(DefaultColumnDisplayOrder));
        }
    }
}

/*
 * Holds the settings for one sort: a function that pulls the sort key out of an item, the key's
 * type, the direction and a non-generic comparer for that type. All of them are fixed at
 * construction.
 */
namespace TORBELOR.Windows.Data
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    internal class SortInfo
    {
        private readonly Func<object, object> sortMemberFunction;
        private readonly Type sortPropertyType;
        private readonly ListSortDirection sortDirection;
        private readonly IComparer sortComparer;

        public Func<object, object> SortMemberFunction
        {
            get { return this.sortMemberFunction; }
        }

        public Type SortPropertyType
        {
            get { return this.sortPropertyType; }
        }

        public ListSortDirection SortDirection
        {
            get { return this.sortDirection; }
        }

        public IComparer SortComparer
        {
            get { return this.sortComparer; }
        }

        public SortInfo(Func<object, object> sortMemberFunction, Type sortPropertyType, ListSortDirection sortDirection)
        {
            this.sortMemberFunction = sortMemberFunction;
            this.sortPropertyType = sortPropertyType;
            this.sortDirection = sortDirection;
            // Uses reflection to fetch Comparer<T>.Default for the key type, using object when the
            // type is null. For example, typeof(int) gives Comparer<int>.Default, which also
            // implements IComparer.
            this.sortComparer = typeof(Comparer<>).MakeGenericType(
                sortPropertyType != null ? sortPropertyType : typeof(object)).GetProperty("Default").GetValue(null, null) as IComparer;
        }
    }
}

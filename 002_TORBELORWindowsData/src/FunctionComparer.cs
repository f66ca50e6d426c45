/*
 * Orders items by a list of sort keys: the first key that differs decides, in its own direction.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal class FunctionComparer : IComparer
    {
        private readonly IList<SortInfo> sortInfos;

        public FunctionComparer(IEnumerable<SortInfo> sortInfos)
        {
            this.sortInfos = sortInfos.ToList();
        }

        public int Compare(object x, object y)
        {
            foreach (var sortInfo in this.sortInfos)
            {
                int result = sortInfo.SortComparer.Compare(sortInfo.SortMemberFunction(x), sortInfo.SortMemberFunction(y));
                if (result != 0)
                {
                    return sortInfo.SortDirection == ListSortDirection.Descending ? -result : result;
                }
            }

            return 0;
        }
    }
}

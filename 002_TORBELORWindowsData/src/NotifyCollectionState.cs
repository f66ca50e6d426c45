/*
 * Describes an expand or collapse for listeners: the action, the first affected flat index, and
 * the affected items.
 */
using System.Collections;
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
    internal struct NotifyCollectionState
    {
        public NotifyCollectionAction Operation { get; set; }
        public int StartIndex { get; set; }
        public IEnumerable UpdateItems { get; set; }
    }

}

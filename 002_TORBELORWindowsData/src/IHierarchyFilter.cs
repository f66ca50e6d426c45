/*
 * Picks the detail items that belong to one master record.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal interface IHierarchyFilter
    {
        void Initialize(IEnumerable data, PropertyDescriptorCollection properties, IList<object> masterRecordValues, IList<FieldDescriptorNamePair> relationFieldNames);

        IEnumerable FilteredCollection();
    }
}

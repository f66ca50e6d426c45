/*
 * Equality comparer for SortDescriptor that follows SortDescriptor.Equals, so only Member counts.
 * It hashes on Member, with 0 for null, so hash codes stay consistent with equality.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections;

namespace TORBELOR.Windows.Data
{
    internal class SortDescriptorEqualityComparer : IEqualityComparer<SortDescriptor>, IEqualityComparer
    {
        #region IEqualityComparer Members

        bool System.Collections.IEqualityComparer.Equals(object x, object y)
        {
            if (x is SortDescriptor && y is SortDescriptor )
            {
                SortDescriptor sdx = (SortDescriptor)x;
                SortDescriptor sdy = (SortDescriptor)y;
                return sdx.Equals(sdy);
            }

            // Mixed or non-descriptor arguments fall back to Object.Equals, so two nulls compare
            // equal.
            return Object.Equals(x, y);
        }

        int System.Collections.IEqualityComparer.GetHashCode( object obj )
        {
            if( obj is SortDescriptor )
            {
                SortDescriptor sd = (SortDescriptor)obj;
                return sd.Member != null ? sd.Member.GetHashCode() : 0;
            }

            // Other objects use their own hash code.
            return obj.GetHashCode();
        }

        #endregion

        #region IEqualityComparer<SortDescriptor> Members

        bool IEqualityComparer<SortDescriptor>.Equals(SortDescriptor x, SortDescriptor y)
        {
            // Equal when it is the same reference or both have the same non-null Member.
            return x.Equals(y);
        }

        int IEqualityComparer<SortDescriptor>.GetHashCode(SortDescriptor obj)
        {
            return obj.Member != null ? obj.Member.GetHashCode() : 0;
        }

        #endregion
    }
}

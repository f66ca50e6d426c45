/*
 * Compares SortDescription values by property name alone, ignoring direction, through both the
 * generic and non-generic comparer interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace TORBELOR.Windows.Data
{
    internal class SortDescriptionEqualityComparer : IEqualityComparer<SortDescription>, System.Collections.IEqualityComparer
    {
        public bool Equals( SortDescription x, SortDescription y )
        {
            // So "Name" ascending equals "Name" descending.
            return x.PropertyName == y.PropertyName;
        }

        public int GetHashCode( SortDescription obj )
        {
            // The hash depends only on the name, with 0 for null, so it agrees with Equals.
            return obj.PropertyName != null ? obj.PropertyName.GetHashCode() : 0;
        }

        #region IEqualityComparer Members

        bool System.Collections.IEqualityComparer.Equals( object x, object y )
        {
            if( x is SortDescription && y is SortDescription )
            {
                SortDescription sdx = (SortDescription)x;
                SortDescription sdy = (SortDescription)y;
                return Equals( sdx, sdy );
            }

            // Anything other than a pair of SortDescription values compares unequal, even the same
            // reference.
            return false;
        }

        int System.Collections.IEqualityComparer.GetHashCode( object obj )
        {
            if( obj is SortDescription )
            {
                SortDescription sd = (SortDescription)obj;
                return GetHashCode( sd );
            }

            return obj.GetHashCode();
        }

        #endregion
    }
}

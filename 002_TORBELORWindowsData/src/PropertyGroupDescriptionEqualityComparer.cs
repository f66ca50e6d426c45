/*
 * Compares WPF PropertyGroupDescription objects by PropertyName only, ignoring any other settings
 * they carry. Objects of other types are never equal in the untyped path and hash to 0.
 * Descriptions with a null name hash to 0, consistent with those descriptions comparing equal.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;

namespace TORBELOR.Windows.Data
{
    internal class PropertyGroupDescriptionEqualityComparer :
        IEqualityComparer<PropertyGroupDescription>, IEqualityComparer
    {
        bool IEqualityComparer.Equals(object x, object y)
        {
            var gd1 = x as PropertyGroupDescription;
            var gd2 = y as PropertyGroupDescription;
            if (gd2 != null && gd1 != null)
            {
                return ((IEqualityComparer<PropertyGroupDescription>)this).Equals(gd1, gd2);
            }
            // Anything that is not a PropertyGroupDescription compares unequal, even the same
            // reference or two nulls.
            return false;
        }

        int IEqualityComparer.GetHashCode(object obj)
        {
            var gd = obj as PropertyGroupDescription;
            if (gd != null)
            {
                return ((IEqualityComparer<PropertyGroupDescription>)this).GetHashCode(gd);
            }
            return 0;
        }

        bool IEqualityComparer<PropertyGroupDescription>.Equals(PropertyGroupDescription x, PropertyGroupDescription y)
        {
            // A null argument never equals anything, null included; two non-null descriptions with
            // null names are equal.
            return x != null && y != null && x.PropertyName == y.PropertyName;
        }

        int IEqualityComparer<PropertyGroupDescription>.GetHashCode(PropertyGroupDescription obj)
        {
            // A null description or null name gives 0, matching the equality rule that treats two
            // null names as equal.
            return obj != null && obj.PropertyName != null
                ? obj.PropertyName.GetHashCode() 
                : 0;
        }
    }
}

/*
 * Compares GroupDescriptor instances through their Equals, which looks only at Member, and hashes
 * them by the hash of Member. The untyped path also accepts other objects. When either argument is
 * not a GroupDescriptor, it falls back to object equality and the object's own hash.
 */
using System.Collections;
using System.Collections.Generic;

namespace TORBELOR.Windows.Data
{
    internal class GroupDescriptorEqualityComparer :
        IEqualityComparer<GroupDescriptor>, IEqualityComparer
    {
        bool IEqualityComparer.Equals(object x, object y)
        {
            var gd1 = x as GroupDescriptor;
            var gd2 = y as GroupDescriptor;
            if (gd1 != null && gd2 != null)
            {
                return gd1.Equals(gd2);
            }
            // This calls the static object.Equals, so two nulls are equal and a descriptor
            // compared with a non-descriptor is unequal unless Equals says otherwise.
            return Equals(x, y);
        }

        int IEqualityComparer.GetHashCode(object obj)
        {
            var gd = obj as GroupDescriptor;
            if (gd != null)
            {
                return gd.Member != null ? gd.Member.GetHashCode() : 0;
            }
            return obj.GetHashCode();
        }

        bool IEqualityComparer<GroupDescriptor>.Equals(GroupDescriptor x, GroupDescriptor y)
        {
            return x.Equals(y);
        }

        int IEqualityComparer<GroupDescriptor>.GetHashCode(GroupDescriptor obj)
        {
            return obj.Member != null ? obj.Member.GetHashCode() : 0;
        }
    }
}

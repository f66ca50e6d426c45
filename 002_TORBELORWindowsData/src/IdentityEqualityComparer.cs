/*
 * Compares by reference and hashes by object identity, ignoring any Equals or GetHashCode
 * overrides of the items.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TORBELOR.Windows.Data
{
    internal class IdentityEqualityComparer<T> : IEqualityComparer<T> where T : class
    {
        public bool Equals(T x, T y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}

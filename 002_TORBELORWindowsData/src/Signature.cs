/*
 * Gives an ordered list of dynamic properties value equality, so two lists with the same names and
 * types in the same order compare equal and hash alike; the hash is computed once in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal class Signature : IEquatable<Signature>
    {
        private DynamicProperty[] properties;
        private int hashCode;

        public DynamicProperty[] Properties
        {
            get { return properties; }
        }

        public Signature(IEnumerable<DynamicProperty> properties)
        {
            this.properties = properties.ToArray();
            hashCode = 0;
            foreach (DynamicProperty p in properties)
            {
                // XOR ignores order, so reordered properties share a hash, but Equals still tells
                // them apart by position.
                hashCode ^= p.Name.GetHashCode() ^ p.Type.GetHashCode();
            }
        }

        public override int GetHashCode()
        {
            return hashCode;
        }

        public override bool Equals(object obj)
        {
            // Objects that are not a Signature, null included, are never equal.
            if (!(obj is Signature)) return false;
            return Equals((Signature)obj);
        }

        public bool Equals(Signature other)
        {
            if (properties.Length != other.properties.Length) return false;
            for (int i = 0; i < properties.Length; i++)
            {
                if (properties[i].Name != other.properties[i].Name ||
                    properties[i].Type != other.properties[i].Type) return false;
            }
            return true;
        }

    }

}

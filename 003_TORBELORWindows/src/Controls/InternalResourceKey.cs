/*
 * WPF resource key that wraps any object and is tied to this library's assembly. Equality and hash
 * both come from the wrapped object, so two separate keys built from equal values find the same
 * resource.
 */
using System;
using System.Reflection;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    class InternalResourceKey : ResourceKey
    {
        public InternalResourceKey(object key)
        {
            Key = key;
        }

        public object Key { get; private set; }

        public override Assembly Assembly
        {
            get { return typeof(InternalResourceKey).Assembly; }
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var key = obj as InternalResourceKey;
            return key != null && Object.Equals(Key, key.Key);
        }
    }
}

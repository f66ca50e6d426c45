/*
 * Reads a value from an item, either by evaluating a WPF Binding against it or through a property
 * path. With a binding, every call evaluates the binding through BindingExpressionHelper. Without
 * one, an accessor built from the path is cached per runtime type, so items of mixed types each
 * get their own accessor, built once. A null item gives null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace TORBELOR.Windows.Controls.Primitives
{
    internal class ValueRetriever : IValueRetriever
    {
        string path;
        Binding binding;
        private IDictionary<Type, Func<object, object>> functions;

        internal ValueRetriever(string path, Binding binding)
        {
            this.path = path;
            this.binding = binding;
            functions = new Dictionary<Type, Func<object, object>>();
        }

        #region IValueRetriever Members

        public object GetValue(object item)
        {
            if (item == null)
            {
                return null;
            }
            return CreateGetValueFunc(item)(item);
        }

        #endregion

        private Func<object, object> CreateGetValueFunc(object item)
        {
            // When a binding is set it takes priority, and the path is not used.
            if (binding != null)
                return i => BindingExpressionHelper.GetValue(i, binding);
            if (item != null)
            {
                Type t = item.GetType();
                // The cache key is the item's runtime type, not a declared type.
                Func<object, object> func = functions.ContainsKey(t) ? functions[t] : null;
                if (func == null)
                {
                    func = BindingExpressionHelper.CreateGetValueFunc(t, path);
                    functions[t] = func;
                }
                return func;
            }

            return null;
        }
    }
}

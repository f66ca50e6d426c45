/*
 * Keeps a tree's item property values (check state, option type, expansion) by data item while the
 * item has no container, so a container created later, or again after virtualization, takes them
 * up. Items are held weakly and by reference.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;

namespace TORBELOR.Windows.Controls.TreeView
{
    internal class ItemStorage
    {
        private readonly ConditionalWeakTable<object, Dictionary<DependencyProperty, object>> values = new ConditionalWeakTable<object, Dictionary<DependencyProperty, object>>();

        /// <summary>
        /// Returns the stored value, or defaultValue when the item has none of that type.
        /// </summary>
        public T GetValue<T>(object item, DependencyProperty property, T defaultValue)
        {
            Dictionary<DependencyProperty, object> itemValues;
            object value;
            if (item != null && this.values.TryGetValue(item, out itemValues) && itemValues.TryGetValue(property, out value) && value is T)
            {
                return (T)value;
            }

            return defaultValue;
        }

        public void SetValue(object item, DependencyProperty property, object value)
        {
            if (item != null)
            {
                this.values.GetOrCreateValue(item)[property] = value;
            }
        }
    }
}

/*
 * Reads what the data annotations and descriptors of an item property say about it.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace TORBELOR.Windows.Data
{
    internal static class ItemPropertyInfoExtensions
    {
        /// <summary>
        /// Gives the display order set by a DisplayAttribute, or null when none is set.
        /// </summary>
        internal static int? Order(this ItemPropertyInfo propertyInfo)
        {
            var display = propertyInfo.GetAttribute<DisplayAttribute>();
            return display != null ? display.GetOrder() : null;
        }

        internal static bool IsReadOnly(this ItemPropertyInfo propertyInfo)
        {
            var descriptor = propertyInfo.Descriptor as PropertyDescriptor;
            if (descriptor != null)
            {
                return descriptor.IsReadOnly;
            }

            var property = propertyInfo.Descriptor as PropertyInfo;
            return property != null && !property.CanWrite;
        }

        /// <summary>
        /// False when a DisplayAttribute turns field generation off or the property is not browsable.
        /// </summary>
        internal static bool ShouldAutoGenerateField(this ItemPropertyInfo propertyInfo)
        {
            var display = propertyInfo.GetAttribute<DisplayAttribute>();
            if (display != null && display.GetAutoGenerateField() == false)
            {
                return false;
            }

            var browsable = propertyInfo.GetAttribute<BrowsableAttribute>();
            return browsable == null || browsable.Browsable;
        }

        private static T GetAttribute<T>(this ItemPropertyInfo propertyInfo) where T : System.Attribute
        {
            var descriptor = propertyInfo.Descriptor as PropertyDescriptor;
            if (descriptor != null)
            {
                return descriptor.Attributes.OfType<T>().FirstOrDefault();
            }

            var property = propertyInfo.Descriptor as PropertyInfo;
            return property != null ? property.GetCustomAttributes<T>(true).FirstOrDefault() : null;
        }
    }
}

/*
 * Builds an ItemPropertyInfo from a property path and an element type. The name, the type and the
 * descriptor all come from one PropertyPathDescriptor.
 */
namespace TORBELOR.Windows.Data
{
    using System.ComponentModel;

    internal class ItemPropertyPathInfo : ItemPropertyInfo
    {
        public ItemPropertyPathInfo(string propertyPath, System.Type elementType)
            : this(new PropertyPathDescriptor(propertyPath, elementType))
        {
        }

        private ItemPropertyPathInfo(PropertyPathDescriptor descriptor)
            : base(descriptor.Name, descriptor.PropertyType, descriptor)
        {
        }
    }
}

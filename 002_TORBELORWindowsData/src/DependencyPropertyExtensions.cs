/*
 * Small dependency property helpers. One builds a Binding whose path is the given property on the
 * given source, in the given mode. The other passes straight through to
 * DependencyProperty.RegisterReadOnly.
 */
using System.Windows;
using System.Windows.Data;

namespace TORBELOR.Windows.Data
{
	internal static class DependencyPropertyExtensions
	{
		public static Binding CreateBindingObject(this DependencyProperty dp, BindingMode bindingMode, object source)
		{
			return new Binding()
			{
				Path = new PropertyPath(dp),
				Mode = bindingMode,
				Source = source
			};
		}

		public static DependencyPropertyKey RegisterReadOnly(string name, System.Type propertyType, System.Type ownerType, PropertyMetadata metadata)
		{
			return DependencyProperty.RegisterReadOnly(name, propertyType, ownerType, metadata);
		}
	}
}

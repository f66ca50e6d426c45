/*
 * Registers an attached boolean IsStored flag with no metadata, so it defaults to false and has no
 * change callback.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls
{
	internal static class ContainerRepositoryRegister
	{
		internal static readonly DependencyProperty IsStoredProperty = DependencyProperty.RegisterAttached("IsStored", typeof(bool), typeof(ContainerRepositoryRegister), null);
	}
}

/*
 * Exposes IsActive in method call form on operator value descriptors.
 */
namespace TORBELOR.Windows.Data
{
    internal static class FilterDescriptorExtensions
    {
        internal static bool IsActive(this OperatorValueFilterDescriptorBase filter)
        {
            return filter.IsActive;
        }
    }
}

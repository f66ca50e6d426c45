/*
 * Marks the four null and empty checks as unary operators, those that compare against no filter
 * value.
 */
namespace TORBELOR.Windows.Data
{
    internal static class FilterOperatorExtensions
    {
        public static bool IsUnary(this FilterOperator op)
        {
            return op == FilterOperator.IsNull
                || op == FilterOperator.IsNotNull
                || op == FilterOperator.IsEmpty
                || op == FilterOperator.IsNotEmpty;
        }
    }
}

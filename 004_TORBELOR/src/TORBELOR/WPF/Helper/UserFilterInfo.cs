/*
 * A user's saved filter for a list (BillDefinitionInfo.UserFilters).
 */
namespace TORBELOR.WPF.Helper
{
    public class UserFilterInfo
    {
    }
}

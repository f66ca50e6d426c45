/*
 * A filter defined by a list template (BillDefinitionInfo.ListTemplateFilters).
 */
namespace TORBELOR.WPF.Helper
{
    public class ListTemplateFilter
    {
    }
}

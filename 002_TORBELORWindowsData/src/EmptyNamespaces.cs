/*
 * Namespaces that GroupInfo.cs and DataFieldDescriptor.cs import; nothing in them is used.
 */
namespace TORBELOR.Windows.Data.Members
{
}

namespace TORBELOR.Windows.Data.TypeConversion
{
}

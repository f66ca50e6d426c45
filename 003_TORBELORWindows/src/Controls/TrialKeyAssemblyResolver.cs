/*
 * Holds one assembly reference in a static property that any code in this assembly may read or
 * replace.
 */
using System.Reflection;
using System.Security.RightsManagement;

namespace TORBELOR.Windows.Controls
{
    internal static class TrialKeyAssemblyResolver
    {
        internal static Assembly KeyAssembly { get; set; }
    }
}

using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Marks a member as reachable from script in a browser host; it carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute
    {
    }
}

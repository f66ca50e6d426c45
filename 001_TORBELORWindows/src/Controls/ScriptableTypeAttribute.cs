using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Marks a type as reachable from script in a browser host; it carries no data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class ScriptableTypeAttribute : Attribute
    {
    }
}

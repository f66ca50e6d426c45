/*
 * Marks a field of a data control.
 */
namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a field of a data control.
    /// </summary>
    public interface IFieldDescriptor
    {
    }
}

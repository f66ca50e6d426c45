/*
 * The change a collection state provider asks listeners to see instead of a reset; None, the
 * default, asks for nothing.
 */
namespace TORBELOR.Windows.Data
{
    internal enum NotifyCollectionAction
    {
        None,
        Add,
        Remove,
        Expand,
        Collapse
    }
}

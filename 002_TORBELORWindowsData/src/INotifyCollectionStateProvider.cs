/*
 * A collection that tells CollectionChangeTranslator how to report its next change.
 */
namespace TORBELOR.Windows.Data
{
    internal interface INotifyCollectionStateProvider
    {
        NotifyCollectionState RequestedState { get; set; }
    }
}

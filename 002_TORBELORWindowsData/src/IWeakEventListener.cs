/*
 * Receives the events that WeakEvent forwards without holding the listener alive.
 */
namespace TORBELOR.Windows.Data
{
    internal interface IWeakEventListener<TArgs>
    {
        void ReceiveWeakEvent(object sender, TArgs args);
    }
}

/*
 * Contract for a popup host that can be opened and closed.
 */
namespace TORBELOR.Windows.Controls
{
    interface IPopupHost
    {
        void Open();

        void Close();
    }
}

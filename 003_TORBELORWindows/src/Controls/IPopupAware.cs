/*
 * Lets popup content open against a given IPopupHost owner and close.
 */
namespace TORBELOR.Windows.Controls
{
    interface IPopupAware
    {
        void Open(IPopupHost owner);

        void Close();
    }
}

/*
 * Handles a right mouse button release and decides whether to show the system menu.
 */
namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal interface IClickAware
    {
        void OnRightMouseButtonUp();

        bool ShouldSystemMenuOnRightClick();
    }
}

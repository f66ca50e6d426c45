/*
 * Contract for objects that can reset their applied theme on request.
 */
namespace TORBELOR.Windows.Controls
{
    interface IThemable
    {
        void ResetTheme();
    }
}

/*
 * Keeps a license check hook; Verify accepts a control and returns without acting on it.
 */
using System.Security.RightsManagement;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    internal class TORBELORLicense
    {
        internal static void Verify(FrameworkElement targetControl)
        {
        }
    }
}

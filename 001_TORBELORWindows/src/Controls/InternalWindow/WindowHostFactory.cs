/*
 * Picks and prepares the host for a window. Test mode gives a mock host, browser hosting or design
 * mode gives a single-popup host, and any other case gives a chromeless native window host.
 * GetWindowHost calls Setup with the window before returning, so callers receive a host already
 * tied to it.
 */
using System.Windows.Interop;

namespace TORBELOR.Windows.Controls.InternalWindow
{
    internal static class WindowHostFactory
    {
        public static IWindowHost GetWindowHost(WindowBase window)
        {
            IWindowHost result = CreateHost();
            result.Setup(window);
            return result;
        }

        internal static bool IsInBrowser
        {
            get
            {
                return BrowserInteropHelper.IsBrowserHosted;
            }
        }

        internal static bool IsInTestMode
        {
            get;
            set;
        }

        private static IWindowHost CreateHost()
        {
            // Test mode is checked first, so it wins even when in a browser or in design mode.
            if (WindowHostFactory.IsInTestMode)
            {
                return new Mocks.MockWindowHost();
            }
            else if (WindowHostFactory.IsInBrowser || RadControl.IsInDesignMode)
            {
                return new SinglePopupWindowHost();
            }
            else
            {
                return new WindowWithNoChromeWindowHost();
            }
        }
    }
}

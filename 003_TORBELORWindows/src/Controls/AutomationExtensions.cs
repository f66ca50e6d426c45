using System.Globalization;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    public static class AutomationExtensions
    {
        /// <summary>
        /// Gets the "!#"-separated state every control's automation ItemStatus ends with.
        /// </summary>
        public static string GetBaseControlItemStatus(this FrameworkElement element)
        {
            if (element == null)
            {
                return string.Empty;
            }

            return string.Format(CultureInfo.InvariantCulture, "{0}!#{1}!#{2}!#{3}!#", element.IsEnabled, element.IsVisible, element.IsKeyboardFocusWithin, element.ToolTip);
        }
    }
}

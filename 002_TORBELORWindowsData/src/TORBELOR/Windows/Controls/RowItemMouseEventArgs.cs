/*
 * Builds row mouse event args from a WPF mouse event, relative to the row that raised it.
 */
using System.Windows;
using System.Windows.Input;
namespace TORBELOR.Windows.Controls
{
    public class RowItemMouseEventArgs : RadRoutedEventArgs
    {
        public static RowItemMouseEventArgs FromMouseEvent(MouseEventArgs args, UIElement targetElement)
        {
            RowItemMouseEventArgs result = new RowItemMouseEventArgs();

            // GetPosition can throw, so any failure yields position (0,0) instead.
            try
            {
                result.Position = args.GetPosition(targetElement);
            }
            catch
            {
                result.Position = new Point(0, 0);
            }

            // Button states come from the global Mouse device at creation time, not from the event
            // args.
            result.LeftButton = Mouse.LeftButton;
            result.RightButton = Mouse.RightButton;

            return result;
        }

        public Point Position { get; set; }

        public MouseButtonState LeftButton { get; set; }

        public MouseButtonState RightButton { get; set; }
    }
}

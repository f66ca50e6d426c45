/*
 * Carries a primary touch position and all current touch points to a touch handler, plus the
 * inherited Handled and IsSimulated flags.
 */
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls.Input.Touch.HandlerArgs
{
    internal class TouchHandlerArgs : TouchHandlerArgsBase
    {
        public TouchHandlerArgs()
        {
        }

        public TouchHandlerArgs(bool isSimulated) : base(isSimulated)
        {
        }

        public Point PrimaryTouchPoint { get; set; }

        public TouchPoint[] TouchPoints { get; set; }
    }
}

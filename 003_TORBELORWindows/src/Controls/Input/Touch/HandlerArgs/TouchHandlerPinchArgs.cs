/*
 * Carries the two points of a pinch gesture to a handler, plus the inherited Handled and
 * IsSimulated flags.
 */
using System.Windows;

namespace TORBELOR.Windows.Controls.Input.Touch.HandlerArgs
{
    internal class TouchHandlerPinchArgs : TouchHandlerArgsBase
    {
        public TouchHandlerPinchArgs()
        {
        }

        public TouchHandlerPinchArgs(bool isSimulated) : base(isSimulated)
        {
        }

        public Point Point1 { get; set; }

        public Point Point2 { get; set; }
    }
}

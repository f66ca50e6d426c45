/*
 * Data for a lifted touch, built either from a bare position or from handler args, which also
 * supply the touch points.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class TapUpArguments : TouchArguments{
        public TapUpArguments() {
        }

        public TapUpArguments(TouchHandlerArgs args)
            : base(args) {
        }

        public TapUpArguments(Point position)
            : base(position) {
        }
    }
}

/*
 * Data for a moving touch, built either from a bare position or from handler args, which also
 * supply the touch points.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class TapMoveArguments : TouchArguments{
        public TapMoveArguments() {
        }

        public TapMoveArguments(TouchHandlerArgs args)
            : base(args) {
        }

        public TapMoveArguments(Point position)
            : base(position) {
        }
    }
}

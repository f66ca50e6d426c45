/*
 * Tap-and-hold data with no fields of its own; the constructors fill the inherited position and,
 * from handler args, the touch points too.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class TapAndHoldArguments : TouchArguments{
        public TapAndHoldArguments() {
        }

        public TapAndHoldArguments(TouchHandlerArgs args)
            : base(args) {
        }

        public TapAndHoldArguments(Point position)
            : base(position) {
        }
    }
}

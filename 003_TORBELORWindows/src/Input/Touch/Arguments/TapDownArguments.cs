/*
 * Tap-down data built from a position or from handler args; Taps stays at zero unless a caller
 * sets it.
 */
using System.Windows;
using System.Windows.Input;
using TORBELOR.Windows.Controls.Input.Touch.HandlerArgs;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class TapDownArguments : TouchArguments{
        public TapDownArguments() {
        }

        public TapDownArguments(TouchHandlerArgs args)
            : base(args) {
        }

        public TapDownArguments(Point position)
            : base(position) {
        }

        public int Taps { get; set; }
    }
}

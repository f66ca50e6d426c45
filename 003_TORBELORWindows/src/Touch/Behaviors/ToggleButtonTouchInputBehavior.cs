/*
 * Toggles the owning ToggleButton when a tap lifts and always marks the tap handled.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace TORBELOR.Windows.Touch.Behaviors {
    internal class ToggleButtonTouchInputBehavior : TouchInputBehavior {
        protected ToggleButton ToggleButton {
            get { return this.Owner as ToggleButton; }
        }

        public override void TapUp(Point position) {
            if (this.ToggleButton != null) {
                // False becomes true; true and the indeterminate null both become false.
                this.ToggleButton.IsChecked = this.ToggleButton.IsChecked == false;
            }
            this.Handled = true;
        }
    }
}

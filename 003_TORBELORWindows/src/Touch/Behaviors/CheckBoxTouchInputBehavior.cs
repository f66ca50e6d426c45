/*
 * Toggles the owning CheckBox when a tap lifts and always marks the tap handled.
 */
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Touch.Behaviors {
    internal class CheckBoxTouchInputBehavior : TouchInputBehavior {
        private CheckBox CheckBox {
            get { return this.Owner as CheckBox; }
        }

        public override void TapUp(Point position) {
            if (this.CheckBox != null) {
                // False becomes true; true and null both become false.
                this.CheckBox.IsChecked = this.CheckBox.IsChecked == false;
            }
            this.Handled = true;
        }
    }
}

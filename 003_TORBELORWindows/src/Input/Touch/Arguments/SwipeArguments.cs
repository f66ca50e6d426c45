/*
 * Carries the distance of one swipe step along a single axis, set by the constructor or
 * afterwards.
 */
namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class SwipeArguments : TouchArguments{

        public SwipeArguments() {            
        }

        public SwipeArguments(double offset) {
            this.Offset = offset;
        }

        public double Offset { get; set; }
    }
}

/*
 * Carries one inertia step's distance to a touchable element and lets that element ask for the
 * inertia to stop.
 */
namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class InertiaArguments : TouchArguments{
        public InertiaArguments() {
        }

        public InertiaArguments(double offset) {
            this.Offset = offset;
        }

        public double Offset { get; set; }

        public bool CancelInertia { get; set; }
    }
}

/*
 * Event data holding the previous and the new FluidContentControlState of a state change.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    public class FluidContentControlStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The old state comes first among the constructor parameters, the reverse of the order in
        /// which they are assigned.
        /// </summary>
        public FluidContentControlStateChangedEventArgs(FluidContentControlState oldState, FluidContentControlState newState)
        {
            this.NewState = newState;
            this.OldState = oldState;
        }
        public FluidContentControlState OldState { get; set; }
        public FluidContentControlState NewState { get; set; }
    }
}

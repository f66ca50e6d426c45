/*
 * Marks the start of a swipe; the position constructor stores the touch point in the inherited
 * Position.
 */
using System.Windows;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class SwipeStartedArguments : TouchArguments{
        public SwipeStartedArguments() {            
        }

        public SwipeStartedArguments(Point position)
            : base(position) {            
        }
    }
}

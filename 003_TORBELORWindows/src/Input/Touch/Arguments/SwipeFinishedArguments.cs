/*
 * Marks the end of a swipe; only the inherited properties carry data.
 */
using System.Windows;

namespace TORBELOR.Windows.Input.Touch.Arguments {
    internal class SwipeFinishedArguments : TouchArguments {
        public SwipeFinishedArguments() {            
        }
    }
}

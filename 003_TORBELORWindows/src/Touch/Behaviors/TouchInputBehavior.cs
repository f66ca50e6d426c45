/*
 * Base for per-element tap behaviors: TouchInteraction sets Owner and forwards taps to the three
 * virtual methods, which do nothing here, and Handled is a flag subclasses set.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Touch.Behaviors {
    public class TouchInputBehavior {
        /// <summary>
        /// Held weakly, so the behavior does not keep its element alive; Owner returns null once
        /// the element is collected.
        /// </summary>
        private WeakReference owner;
        private bool handled;

        public UIElement Owner {
            get {
                if (this.owner != null && this.owner.IsAlive) {                    
                    return this.owner.Target as UIElement;
                }
                else {
                    return null;
                }                
            }
            set {
                if (this.owner == null) {
                    this.owner = new WeakReference(value);
                }
                else {
                    this.owner.Target = value;
                }
            }
        }

        public bool Handled {
            get { return this.handled; }
            set { this.handled = value; }
        }

        public virtual void TapDown(Point position, int tapCount) {
        }

        public virtual void TapMove(Point position) {
        }

        public virtual void TapUp(Point position) {
        }
    }
}

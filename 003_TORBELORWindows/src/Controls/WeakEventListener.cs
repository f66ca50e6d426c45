/*
 * OnEvent calls a handler on an instance without keeping that instance alive. On each event it
 * resolves the weak reference and passes the live instance, the source and the arguments to
 * OnEventAction. Once the instance is gone, OnEvent calls Detach, which runs OnDetachAction once;
 * that action is the place to remove the subscription from the source.
 */
using System;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Handles an event for an instance it holds only weakly: once the instance is collected, the
    /// next event detaches the listener instead of reaching it.
    /// </summary>
    public class WeakEventListener<TInstance, TSource, TEventArgs> where TInstance : class
    {
        private readonly WeakReference weakInstance;

        public WeakEventListener(TInstance instance)
        {
            if (instance == null)
            {
                throw new ArgumentNullException("instance");
            }

            this.weakInstance = new WeakReference(instance);
        }

        public Action<TInstance, TSource, TEventArgs> OnEventAction { get; set; }

        public Action<WeakEventListener<TInstance, TSource, TEventArgs>> OnDetachAction { get; set; }

        public void OnEvent(TSource source, TEventArgs eventArgs)
        {
            // Target is read once into a local. This keeps the instance alive for the rest of the
            // call, so it cannot be collected between the null check and the action.
            TInstance target = (TInstance)this.weakInstance.Target;
            if (target != null)
            {
                if (this.OnEventAction != null)
                {
                    this.OnEventAction(target, source, eventArgs);
                }
            }
            else
            {
                this.Detach();
            }
        }

        public void Detach()
        {
            if (this.OnDetachAction != null)
            {
                this.OnDetachAction(this);
                // Clearing the action makes a second Detach, or an event that arrives after
                // detaching, do nothing more.
                this.OnDetachAction = null;
            }
        }
    }
}

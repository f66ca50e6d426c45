namespace TORBELOR.Windows.Data
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Subscribe to an event without having a strong reference to the subscriber.
    /// </summary>
    internal class WeakEvent
    {
        /// <summary>
        /// Subscribes the to an event of a given object instance. This method
        /// will create and return a WeakListener that will pass events to the provided IWeakEventListener.
        /// </summary>
        /// <typeparam name="TSender">Type of the event sender</typeparam>
        /// <typeparam name="TArgs">Type of the event args</typeparam>
        /// <param name="eventName">Name of the event</param>
        /// <param name="sender">The event sender object</param>
        /// <param name="listener">The class that will receive the events through the IWeakEventListener interface</param>
        /// <returns>The WeakListener object instance</returns>
        internal static WeakListener<TArgs> InternalSubscribe<TSender, TArgs>(string eventName, TSender sender, IWeakEventListener<TArgs> listener)
        {
            var weakListener = new WeakListener<TArgs>(listener);
            weakListener.Listen<TSender>(sender, eventName);
            return weakListener;
        }

        /// <summary>
        /// Subscribes the to an event of a given object instance. This method
        /// will create and return a WeakListener that will pass events to the provided IWeakEventListener.
        /// </summary>
        /// <typeparam name="TSender">Type of the event sender</typeparam>
        /// <typeparam name="TArgs">Type of the event args</typeparam>
        /// <param name="eventName">Name of the event</param>
        /// <param name="sender">The event sender object</param>
        /// <param name="listener">The class that will receive the events through the IWeakEventListener interface</param>
        /// <returns>A <see cref="WeakEventToken&lt;TArgs&gt;"/> that can be used to unsubscribe from the event.</returns>
        public static WeakEventToken<TArgs> Subscribe<TSender, TArgs>(string eventName, TSender sender, IWeakEventListener<TArgs> listener)
        {
            return new WeakEventToken<TArgs>(InternalSubscribe<TSender, TArgs>(eventName, sender, listener));
        }

        internal class WeakEventToken<TArgs>
        {
            private WeakListener<TArgs> listener;

            internal WeakEventToken(WeakListener<TArgs> listener)
            {
                this.listener = listener;
            }

            public void Unsubscribe()
            {
                if (this.listener != null)
                {
                    this.listener.Unsubscribe();
                    this.listener = null;
                }
            }
        }

        #region Nested type: WeakListener

        /// <summary>
        /// Represents an event listener object that delegates its implementation to an IEventListener. This
        /// prevents that object from being a strong reference to the IWeakEventListener.
        /// </summary>
        /// <typeparam name="TArgs">The type of event argument</typeparam>
        internal class WeakListener<TArgs>
        {
            private EventInfo eventInfo;
            private Delegate eventDelegate;
            private WeakReference targetReference;
            private WeakReference sourceReference;

            /// <summary>
            /// Initializes a new instance of the WeakListener class.
            /// </summary>
            /// <param name="target">The event listener implementation</param>
            public WeakListener(IWeakEventListener<TArgs> target)
            {
                this.targetReference = new WeakReference(target);
            }

            ~WeakListener()
            {
            }

            /// <summary>
            /// Handles the event
            /// </summary>
            /// <param name="sender">The event sender</param>
            /// <param name="args">The event args</param>
            public void Handler(object sender, TArgs args)
            {
                InitializeSourceReference(sender);
                IWeakEventListener<TArgs> target = (IWeakEventListener<TArgs>)targetReference.Target;
                if (target != null)
                {
                    target.ReceiveWeakEvent(sender, args);
                }
                else
                {
                    Unsubscribe();
                }
            }

            private void InitializeSourceReference(object sender)
            {
                if (this.sourceReference == null)
                {
                    this.sourceReference = new WeakReference(sender);
                }
            }

            /// <summary>
            /// Registers to listen to an event on the given source object.
            /// </summary>
            /// <typeparam name="TSender">Expected type of the event sender.</typeparam>
            /// <param name="sender">The object we wish to listen on.</param>
            /// <param name="eventName">The name of the event.</param>
            public void Listen<TSender>(TSender sender, string eventName)
            {
                this.sourceReference = new WeakReference(sender);
                this.eventInfo = typeof (TSender).GetEvent(eventName);
                Type handlerType = this.eventInfo.EventHandlerType;
                this.eventDelegate = Delegate.CreateDelegate(handlerType, this, "Handler");
                this.eventInfo.AddEventHandler(sender, this.eventDelegate);
            }

            /// <summary>
            /// Removes the event handler and target listener
            /// </summary>
            public void Unsubscribe()
            {
                object source = this.sourceReference.Target;
                if (source != null)
                {
                    this.eventInfo.RemoveEventHandler(source, this.eventDelegate);
                }
                this.eventDelegate = null;
            }
        }

        #endregion
    }
}

namespace TORBELOR.Windows.Data
{
    using System;

    /// <summary>
    /// Event utility class. Listens for an event from the given object and forwards it
    /// to the provided callback method.
    /// </summary>
    /// <typeparam name="TSender">Type of the sender object; useful to be able to specify the event (the object
    /// or its static members).</typeparam>
    /// <typeparam name="TArgs">Type of the arguments for the expected event.</typeparam>
    internal class Listener<TSender, TArgs> : IDisposable, IWeakEventListener<TArgs> where TArgs : EventArgs
    {
        private Action<object, TArgs> callback;
        private WeakEvent.WeakEventToken<TArgs> token;
        private string stringRepr;

        /// <summary>
        /// Initializes a new instance of the <see cref="Listener{TSender,TArgs}"/> class.
        /// </summary>
        /// <param name="eventName">Name of the event.</param>
        /// <param name="sender">Source object where the event should reside; can not
        /// be <c>null</c>.</param>
        /// <param name="callback">Callback method to invoke when the event is triggered; can not
        /// be <c>null</c>.</param>
        /// <exception cref="System.ArgumentNullException">One or more of the arguments are <c>null</c>.</exception>
        public Listener(string eventName, TSender sender, Action<object, TArgs> callback)
        {
            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentNullException("eventName");
            }
            if (object.ReferenceEquals(sender, null))
            {
                throw new ArgumentNullException("sender");
            }
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            this.callback = callback;
            this.stringRepr = string.Format("[{0}]{1}.{2}", sender.GetHashCode(), typeof(TSender).Name, eventName);
            this.token = WeakEvent.Subscribe<TSender, TArgs>(eventName, sender, this);
        }

        /// <summary>
        /// Handles an event as defined by the <see cref="IWeakEventListener&lt;TArgs&gt;"/>
        /// interface.
        /// </summary>
        /// <param name="sender">Sender object for the event.</param>
        /// <param name="args">Arguments for the event.</param>
        public void ReceiveWeakEvent(object sender, TArgs args)
        {
            this.callback.Invoke(sender, args);
        }

        /// <summary>
        /// Dispose of this object and unsubscribe to the event.
        /// </summary>
        public void Dispose()
        {
            this.callback = null;
            if (this.token != null)
            {
                this.token.Unsubscribe();
                this.token = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A string containing the hash, the associated type name and
        /// the name of the event; in the following order: [hash]TypeName.EventName</returns>
        public override string ToString()
        {
            return this.stringRepr;
        }
    }
}

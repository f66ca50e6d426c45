using System;
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Keeps event handlers through weak references to the delegates themselves, so that an event
    /// source does not keep its subscribers alive. A subscriber must hold its delegate (for example
    /// in a field), or the handler is dropped once the delegate is collected.
    /// </summary>
    internal static class WeakEventHandlerManager
    {
        public static void AddWeakReferenceHandler(ref List<WeakReference> handlers, EventHandler handler)
        {
            if (handlers == null)
            {
                handlers = new List<WeakReference>();
            }

            handlers.Add(new WeakReference(handler));
        }

        public static void RemoveWeakReferenceHandler(List<WeakReference> handlers, EventHandler handler)
        {
            if (handlers == null)
            {
                return;
            }

            for (int i = handlers.Count - 1; i >= 0; i--)
            {
                EventHandler existing = handlers[i].Target as EventHandler;
                if (existing == null || existing == handler)
                {
                    handlers.RemoveAt(i);
                }
            }
        }

        public static void CallWeakReferenceHandlers(object sender, List<WeakReference> handlers)
        {
            if (handlers == null)
            {
                return;
            }

            List<EventHandler> alive = new List<EventHandler>();
            for (int i = handlers.Count - 1; i >= 0; i--)
            {
                EventHandler handler = handlers[i].Target as EventHandler;
                if (handler == null)
                {
                    handlers.RemoveAt(i);
                }
                else
                {
                    alive.Insert(0, handler);
                }
            }

            foreach (EventHandler handler in alive)
            {
                handler(sender, EventArgs.Empty);
            }
        }
    }
}

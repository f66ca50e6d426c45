/*
 * Event data for a tree view routed event that gives handlers the editor element being prepared,
 * and calls them through the typed EditorPrepareEventHandler delegate.
 */
using System;
using System.Windows;
using TORBELOR.Windows.Controls;
using TORBELOR.Windows;

namespace TORBELOR.Windows.Controls
{
    public class EditorPrepareEventArgs : RadRoutedEventArgs
    {
        public FrameworkElement Editor { get; private set; }
        public EditorPrepareEventArgs(RoutedEvent routedEvent, object source, FrameworkElement editor)
                : base(routedEvent, source)
        {
            this.Editor = editor;
        }

        /// <summary>
        /// Any other delegate type turns the cast into null, and the call then throws.
        /// </summary>
        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            (genericHandler as EditorPrepareEventHandler).Invoke(genericTarget, this);
        }
    }    
}

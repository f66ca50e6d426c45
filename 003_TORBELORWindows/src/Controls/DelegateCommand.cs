/*
 * Adapts a required execute delegate and an optional predicate to ICommand. CanExecuteChanged
 * subscribers are kept in a list of WeakReference and are notified only when InvalidateCanExecute
 * is called.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;

namespace TORBELOR.Windows.Controls
{
    public class DelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;
        /// <summary>
        /// Stays null until the first subscription; it is passed by ref so the helper can assign
        /// the list.
        /// </summary>
        private List<WeakReference> canExecuteChangedHandlers;

        public DelegateCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { WeakEventHandlerManager.AddWeakReferenceHandler(ref canExecuteChangedHandlers, value); }
            remove { WeakEventHandlerManager.RemoveWeakReferenceHandler(canExecuteChangedHandlers, value); }
        }

        /// <summary>
        /// Nothing here watches state, so callers must call this after anything the predicate reads
        /// has changed.
        /// </summary>
        public void InvalidateCanExecute()
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers(this, this.canExecuteChangedHandlers);
        }
        
        public bool CanExecute(object parameter)
        {
            // With no predicate, every parameter, including null, counts as executable.
            return this.canExecute == null || this.canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            this.execute(parameter);
        }
    }
}

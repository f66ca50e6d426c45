/*
 * Wraps delegates as an ICommand: CanExecute combines an on/off switch with an optional predicate,
 * and Execute hands the parameter to an optional action.
 */
using System;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    public class ActionCommand : ICommand
    {
        private bool _allowExecute = true;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Assigning a different value raises CanExecuteChanged so command sources query CanExecute
        /// again; assigning the current value raises nothing.
        /// </summary>
        public bool AllowExecute
        {
            get 
            { return _allowExecute; }
            set
            {
                if (_allowExecute == value)
                    return;

                _allowExecute = value;

                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, new EventArgs());
                }
            }
        }
        public Action<object> ExecuteAction { get; set; }

        public Func<object, bool> CanExecuteAction { get; set; }

        public ActionCommand(Action<object> executeaction = null, Func<object, bool> canExecuteAction = null)
        {
            this.ExecuteAction = executeaction;
            this.CanExecuteAction = canExecuteAction;
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate the result depends only on AllowExecute.
            return this.AllowExecute && ((this.CanExecuteAction == null) || this.CanExecuteAction(parameter));
        }

        /// <summary>
        /// Runs the action without consulting CanExecute or AllowExecute; a null action makes this
        /// a no-op.
        /// </summary>
        public void Execute(object parameter)
        {
            if (this.ExecuteAction != null)
            {
                this.ExecuteAction(parameter);
            }
        }
    }
}

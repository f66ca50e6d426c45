/*
 * Wires routed commands to whole classes of elements and assigns commands to buttons. Class
 * bindings from RegisterClassHandler go through CommandManager.RegisterClassCommandBinding for
 * type T, and their handlers cast the event sender to T before calling the supplied delegates. A
 * sender that is not a T is skipped on execute and reports CanExecute false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    internal static class CommandsHelper
    {
        internal static void RegisterClassHandler<T>(this ICommand command, System.Action<T> executed)
        {
            // The sender s is the element where the binding was hit, so the action gets that
            // instance typed as T.
            RegisterCommandBinding<T>(command, (s, e) => TryCast<T>(s, executed));
        }

        internal static void RegisterClassHandler<T>(this ICommand command, System.Action<T> executed, System.Predicate<T> canExecute)
        {
            RegisterCommandBinding<T>(command,
                                      (s, e) => TryCast<T>(s, executed),
                                      (s, e) => e.CanExecute = TryEval<T>(s, canExecute));
        }

        /// <summary>
        /// Returns false for null or for a Button that already has a command, leaving its command
        /// in place. Any other element returns true, even one that is not a Button and so gets no
        /// command.
        /// </summary>
        internal static bool PutToElementLeftClick(this ICommand command, DependencyObject element)
        {
            if (element == null || HasCommand(element))
                return false;

            var button = element as Button;
            if (button != null)
                button.Command = command;

            return true;
        }

        private static bool HasCommand(DependencyObject element)
        {
            var button = element as Button;
            return button != null && button.Command != null;
        }

        private static void TryCast<T>(this object value, System.Action<T> action)
        {
            if (value is T)
                action((T)(value));
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the predicate is only called with a real T.
        /// </summary>
        private static bool TryEval<T>(this object value, System.Predicate<T> action)
        {
            return value is T && action((T)value);
        }

        private static void RegisterCommandBinding<T>(this ICommand command, ExecutedRoutedEventHandler executed)
        {
            CommandManager.RegisterClassCommandBinding(typeof(T), new CommandBinding(command, executed));
        }

        private static void RegisterCommandBinding<T>(this ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute)
        {
            CommandManager.RegisterClassCommandBinding(typeof(T), new CommandBinding(command, executed, canExecute));
        }
    }
}

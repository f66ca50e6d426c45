/*
 * A routed command that turns its execution into a routed event: executed on an element (a button
 * that has it as Command, say), it raises the event from that element, so the event bubbles to
 * whichever parent handles it. Every element can execute it.
 */
using System.Windows;
using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A command that raises a routed event from the element it is executed on.
    /// </summary>
    public class RoutedEventCommand : RoutedCommand
    {
        private readonly RoutedEvent routedEvent;
        private readonly bool appliesToAll;

        /// <summary>
        /// Initializes a new instance of the <see cref="RoutedEventCommand"/> class.
        /// </summary>
        /// <param name="routedEvent">The event the command raises.</param>
        /// <param name="appliesToAll">Whether every handler on the event's route should act on it, not only the first.</param>
        public RoutedEventCommand(RoutedEvent routedEvent, bool appliesToAll)
            : base(routedEvent.Name, routedEvent.OwnerType)
        {
            this.routedEvent = routedEvent;
            this.appliesToAll = appliesToAll;

            // The binding of the element class is found on the element the command is sent to, which
            // then raises the event itself.
            CommandManager.RegisterClassCommandBinding(typeof(UIElement), new CommandBinding(this, this.OnExecuted, OnCanExecute));
        }

        private static void OnCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((UIElement)sender).RaiseEvent(new RoutedEventCommandEventArgs(this.routedEvent, sender, e.Parameter, this.appliesToAll));
            e.Handled = true;
        }
    }
}

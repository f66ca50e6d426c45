using System.Windows.Input;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Defines an interface that a control has to implement to be able to track the sent keys.
    /// </summary>
    public interface ISendKey
    {
        /// <summary>
        /// Raises the given key event.
        /// </summary>
        /// <param name="key">The key event that has to be raised.</param>
        /// <param name="modifiers">Modifiers for the key.</param>
        /// <param name="keyboardDevice">The keyboard device used to raise the key event.</param>
        void RaiseKeyEvent(Key key, ModifierKeys modifiers, KeyboardDevice keyboardDevice);

        /// <summary>
        /// Identifies whether the implemented control is in a send key operation.
        /// </summary>
        bool IsInSendKey { get; set; }
    }
}

/*
 * Event data with one settable Cancel flag, false by default.
 */
namespace TORBELOR.Windows.Controls.TransitionControl
{
    using System;

    public class TriggeringTransitionEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }
}

/*
 * Disposable popup wrapper with a settable open state and Opened and Closed events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

namespace TORBELOR.Windows.Controls
{
    interface IPopupWrapper : IDisposable
    {
        event EventHandler Opened;

        event EventHandler Closed;

        bool IsOpen { get; set; }
    }
}

using System;
using System.Windows.Interop;

namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// An adapter for interoperability with the HWND handles.
    /// </summary>
    public interface IWindowInteropabilityAdapter
    {
        /// <summary>
        /// Gets the HWND handle.
        /// </summary>
        IntPtr Handle { get; }

        /// <summary>
        /// Gets the absolute left coordinate.
        /// </summary>
        int AbsoluteLeft { get; }

        /// <summary>
        /// Gets the absolute top coordinate.
        /// </summary>
        int AbsoluteTop { get; }
    }
}

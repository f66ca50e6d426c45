/*
 * Defines the data passed with a window's PreviewClosed and Closed events: a cancel flag that
 * preview handlers can set, and the dialog and prompt results the window reports once it has
 * closed.
 */
namespace TORBELOR.Windows.Controls
{
    using System;
    
    /// <summary>
    /// Event arguments for the PreviewClosed event.
    /// </summary>
    public class WindowPreviewClosedEventArgs : EventArgs
    {
        /// <summary>        
        /// Gets or sets whether closing the Window should be cancelled.
        /// </summary>     
        public bool? Cancel
        {
            // Nullable, so the flag can stay unset as well as be true or false.
            get;
            set;
        }
    }

    /// <summary>
    /// Event arguments for the Closed event.
    /// </summary>
    public class WindowClosedEventArgs : EventArgs
    {
        /// <summary>        
        /// The DialogResult of the Window on which the event occured.
        /// </summary>     
        public bool? DialogResult
        {
            get;
            set;
        }

        /// <summary>        
        /// The PromptResult of the Window on which the event occured.
        /// </summary>     
        public string PromptResult
        {
            get;
            set;
        }
    }       
}

using System;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Provides information about a <see cref="TextBoxTextSource.TextChangedByUserInteraction"/> event.
    /// </summary>
    public class TextChangedByUserInteractionEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the old <see cref="ITextSource.Text"/> property.
        /// </summary>
        public string OldText { get; set; }

        /// <summary>
        /// Gets or sets the old <see cref="ITextSource.SelectionStart"/> property.
        /// </summary>
        public int OldSelectionStart { get; set; }

        /// <summary>
        /// Gets or sets the old <see cref="ITextSource.SelectionLength"/> property.
        /// </summary>
        public int OldSelectionLength { get; set; }
    }
}

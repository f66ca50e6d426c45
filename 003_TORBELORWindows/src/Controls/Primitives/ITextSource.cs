using System;
using System.ComponentModel;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Specifies common values in a text editor.
    /// </summary>
    public interface ITextSource
    {
        /// <summary>
        /// Gets or sets the rendered text.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// Gets or sets the selection start position.
        /// </summary>
        int SelectionStart { get; set; }

        /// <summary>
        /// Gets or sets the selection length.
        /// </summary>
        int SelectionLength { get; set; }

        /// <summary>
        /// Clears the content of the text source.
        /// </summary>
        void Clear();

        /// <summary>
        /// Occurs when the entered text is about to change.
        /// </summary>
        event EventHandler<CancelEventArgs> PreviewTextChanged;

        /// <summary>
        /// Occurs when the entered text is about to change, because of user interaction.
        /// </summary>
        event EventHandler<CancelEventArgs> PreviewTextChangedByUserInteraction;

        /// <summary>
        /// Occurs when the entered text has changed.
        /// </summary>
        event EventHandler TextChanged;

        /// <summary>
        /// Occurs when the entered text has changed, because of user interaction.
        /// </summary>
        event EventHandler<TextChangedByUserInteractionEventArgs> TextChangedByUserInteraction;

        /// <summary>
        /// Occurs when the the text selection has changed.
        /// </summary>
        event EventHandler SelectionChanged;
    }
}

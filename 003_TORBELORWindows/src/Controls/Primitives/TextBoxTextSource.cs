/*
 * Wraps a WPF TextBox as an ITextSource, relaying its text and selection events and telling user
 * edits apart from text set through this wrapper. The Text setter queues each value in textChanges
 * before writing it to the box. TextBoxTextChanged then matches the box's new text against that
 * queue, and only an unmatched change raises the user-interaction events. After every text change
 * the handler saves the text and selection, so the next user-interaction event reports the state
 * before that edit. Dispose detaches the handlers that the constructor attached to the box.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Represents a <see cref="TextBox"/> as a <see cref="ITextSource"/>.
    /// </summary>
    internal class TextBoxTextSource : ITextSource, IDisposable
    {
        #region Fields

        /// <summary>
        /// Text, selection start and selection length as they stood after the last text change or
        /// the last programmatic selection set. They are reported as the old values in
        /// TextChangedByUserInteractionEventArgs.
        /// </summary>
        private string previousText;
        private int previousSelectionStart;
        private int previousSelectionLength;
        /// <summary>
        /// Values assigned through the Text setter that the text-changed handler has not yet
        /// matched, oldest first. A match removes that entry together with every older one.
        /// </summary>
        private List<string> textChanges;
        private TextBox textBox;

        #endregion

        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of <see cref="TextBoxTextSource"/> from the specified <paramref name="textBox"/>.
        /// </summary>
        /// <remarks>
        /// Hooks up to the following events and notifies any listeners:
        /// <list type="bullet">
        ///   <item><see cref="TextBox.TextChanged"/> to <see cref="PreviewTextChanged"/> and <see cref="TextChanged"/></item>
        ///   <item><see cref="TextBox.SelectionChanged"/> to <see cref="SelectionChanged"/></item>
        /// </list>
        /// </remarks>
        /// <param name="textBox">Instance of <see cref="TextBox"/> to represent as a <see cref="ITextSource"/></param>
        public TextBoxTextSource(TextBox textBox)
        {
            this.textBox = textBox;
            // The box's events hold a reference to this instance through these handlers until
            // Dispose removes them.
            this.textBox.TextChanged += this.TextBoxTextChanged;
            this.textBox.SelectionChanged += this.TextBoxSelectionChanged;
            this.textChanges = new List<string>();
            // Seeds the old text reported for the first user edit; the saved selection fields
            // start at zero.
            this.previousText = this.textBox.Text;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content of this instance.
        /// </summary>
        /// <value>The content of this instance.</value>
        string ITextSource.Text
        {
            get
            {
                return this.textBox.Text;
            }
            set
            {
                // Equal text is skipped, so a value is queued only when the box will actually
                // change and raise TextChanged to consume it.
                if (this.textBox.Text != value)
                {
                    // Queued before the assignment because the box raises TextChanged during the
                    // set, and the handler must already find the value here to treat the change as
                    // programmatic.
                    this.textChanges.Add(value);
                    this.textBox.Text = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the start position of the selection in the text.
        /// </summary>
        /// <value>The start position of the selection in the text.</value>
        int ITextSource.SelectionStart
        {
            get
            {
                return this.textBox.SelectionStart;
            }
            set
            {
                this.textBox.SelectionStart = value;
                // Saved so the next user-interaction event reports this as the old start; a
                // selection change by itself never updates the saved state.
                this.previousSelectionStart = value;
            }
        }

        /// <summary>
        /// Gets or sets the length of the selection in the text.
        /// </summary>
        /// <value>The length of the selection in the text.</value>
        int ITextSource.SelectionLength
        {
            get
            {
                return this.textBox.SelectionLength;
            }
            set
            {
                this.textBox.SelectionLength = value;
                // Saved for the same reason as the start: it becomes the old length in the next
                // user-interaction event.
                this.previousSelectionLength = value;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the <see cref="Text"/> property changes and before any listeners
        /// to the <see cref="TextChanged"/> event are notified.
        /// </summary>
        /// <remarks>
        /// This event is required to determine if the actual <see cref="Text"/> property has changed
        /// so a call to the <see cref="TextChangedByUserInteraction"/> event can be made if it has changed.
        /// </remarks>
        public event EventHandler<CancelEventArgs> PreviewTextChanged;

        /// <summary>
        /// Occurs when the <see cref="Text"/> property changes.
        /// </summary>
        public event EventHandler TextChanged;

        /// <summary>
        /// Occurs when SelectionStart or SelectionLength properties change.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Occurs when the <see cref="Text"/> property changes due to user interaction.
        /// </summary>
        /// <remarks>
        /// If the <see cref="Text"/> property also matches an entry in the cached
        /// list that is made when the <see cref="Text"/> property is set by the program,
        /// this event will not be invoked.
        /// </remarks>
        public event EventHandler<TextChangedByUserInteractionEventArgs> TextChangedByUserInteraction;

        /// <summary>
        /// Occurs when the <see cref="Text"/> property changes before any listeners
        /// to the <see cref="TextChangedByUserInteraction"/> event are notified.
        /// </summary>
        /// <remarks>
        /// This event is required to determine if the actual <see cref="Text"/> property has changed
        /// so a call to the <see cref="TextChangedByUserInteraction"/> event can be made if it has changed.
        /// </remarks>
        public event EventHandler<CancelEventArgs> PreviewTextChangedByUserInteraction;
        #endregion

        #region TextBox Event Handling

        /// <summary>
        /// Raises <see cref="PreviewTextChanged"/> and <see cref="TextChanged"/> if the text has changed.
        /// And the check and possibly raise <see cref="PreviewTextChangedByUserInteraction"/> and <see cref="TextChangedByUserInteraction"/>
        /// if not in the list of cached text changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Argument containing the parameters for the TextChanged event.</param>
        private void TextBoxTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            // Check to see if we are changing the text using the cached list.
            // If so there is no need to raise the PreviewTextChangedByUserInteraction and TextChangedByUserInteraction events.
            bool shouldProceed = true;
            // LastIndexOf takes the newest queued match. Example: with queue ["a", "ab"] and box
            // text "ab", the index is 1, so both entries are removed and the user-interaction
            // events are skipped. With box text "x", the index is -1 and the change counts as user
            // input.
            int index = textChanges.LastIndexOf(textBox.Text);
            if (textChanges.Count > 0 && index != -1)
            {
                shouldProceed = false;
                textChanges.RemoveRange(0, index + 1);
            }

            // Always raise the PreviewTextChanged and TextChanged events when we detect any  kind of text change.
            if (PreviewTextChanged != null)
            {
                // Raised for every change, typed or programmatic, and always before TextChanged.
                PreviewTextChanged(this, new CancelEventArgs());
            }

            if (TextChanged != null)
            {
                // The TextBox's own TextChangedEventArgs is passed through as the event data.
                TextChanged(this, e);
            }

            // Only raise PreviewTextChangedByUserInteraction and TextChangedByUserInteraction when
            // we know we are not changing the text to a cached value.
            if (shouldProceed)
            {
                if (PreviewTextChangedByUserInteraction != null)
                {
                    PreviewTextChangedByUserInteraction(this, new CancelEventArgs());
                }

                if (TextChangedByUserInteraction != null)
                {
                    // The old values are the state saved at the end of the previous change or by
                    // the selection setters, not the state now in the box.
                    TextChangedByUserInteraction(this, new TextChangedByUserInteractionEventArgs
                    {
                        OldText = this.previousText,
                        OldSelectionStart = this.previousSelectionStart,
                        OldSelectionLength = this.previousSelectionLength
                    });
                }
            }

            // Saved only after the events so the args above carry the pre-edit values. This
            // becomes the old state for the next change.
            this.previousText = this.textBox.Text;
            this.previousSelectionStart = this.textBox.SelectionStart;
            this.previousSelectionLength = this.textBox.SelectionLength;
        }

        /// <summary>
        /// Raises <see cref="SelectionChanged"/> when the selection of the text box changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Argument containing the parameters for the SelectionChanged event.</param>
        private void TextBoxSelectionChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.SelectionChanged != null)
            {
                // Forwards the routed event args unchanged; the saved previous selection is left
                // as it is.
                this.SelectionChanged(this, e);
            }
        }
        #endregion

        #region ITextSource Methods

        /// <summary>
        /// Clears the content of this instance.
        /// </summary>
        public void Clear()
        {
            ((ITextSource)this).Text = string.Empty;
        }
        #endregion

        #region Dispose Pattern

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Removes both handlers the constructor added, so the box stops calling into this
            // instance. The queue and the saved state are left unchanged.
            this.textBox.TextChanged -= this.TextBoxTextChanged;
            this.textBox.SelectionChanged -= this.TextBoxSelectionChanged;
        }
        #endregion
    }
}

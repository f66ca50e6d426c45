/*
 * Provides an in-memory ITextSource that models a single-line field driven by key-like calls. Each
 * editing call saves text and selection into a Backup, applies the edit directly to the fields,
 * and then raises PreviewTextChanged. If a handler sets Cancel, the snapshot is restored and no
 * other events follow. Otherwise TextChanged follows, plus SelectionChanged for every editing call
 * except UpdateText. The property setters and Restart skip the preview step, and Restart raises no
 * events. The selection is held as a start plus a length into the text.
 */
using System;
using System.ComponentModel;
using System.Windows;
namespace TORBELOR.Windows.Controls.Primitives
{
    internal class GenericTextSource : ITextSource
    {
        public event EventHandler<CancelEventArgs> PreviewTextChanged;
        public event EventHandler<CancelEventArgs> PreviewTextChangedByUserInteraction;
        public event EventHandler TextChanged;
        public event EventHandler SelectionChanged;
        public event EventHandler<TextChangedByUserInteractionEventArgs> TextChangedByUserInteraction;


        private string text = string.Empty;
        private int selectionStart;
        private int selectionLength;
        /// <summary>
        /// A single snapshot slot that each editing call overwrites before changing anything.
        /// </summary>
        private Backup backup;

        public GenericTextSource()
        {
            this.backup = new Backup(this);
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                // The setter moves the selection to the start and raises only TextChanged, with no
                // preview, so it cannot be cancelled.
                if (this.text != value)
                {
                    this.text = value;
                    this.selectionStart = 0;
                    this.selectionLength = 0;
                    this.OnTextChanged();
                }
            }
        }

        public void UpdateText(string newText)
        {
            this.backup.Save();
            this.text = newText;
            // Clamps the selection to the new text. New text "ab" with start 5 and length 2 gives
            // start 2 and length 0.
            this.selectionStart = Math.Min(this.selectionStart, newText.Length);
            this.selectionLength = Math.Min(this.selectionLength, newText.Length - this.selectionStart);

            // An accepted UpdateText raises only TextChanged, even though the selection may have
            // been clamped.
            if (this.OnPreviewTextChanged())
            {
                this.backup.Restore();
            }
            else
            {
                this.OnTextChanged();
            }
        }

        public int SelectionStart
        {
            get
            {
                return this.selectionStart;
            }
            set
            {
                if (this.selectionStart != value)
                {
                    this.selectionStart = value;
                    this.OnSelectionChanged();
                }
            }
        }

        public int SelectionLength
        {
            get
            {
                return this.selectionLength;
            }
            set
            {
                if (this.selectionLength != value)
                {
                    this.selectionLength = value;
                    this.OnSelectionChanged();
                }
            }
        }

        public void Char(char key)
        {
            this.backup.Save();

            var beforeInsertion = this.GetTextBeforeSelection();
            var afterInsertion = this.GetTextAfterSelection();
            // The character replaces the selection. "apple" with start 2 and length 3, after
            // Char('x'), becomes "apx" with the caret at 3.
            this.text = beforeInsertion + key + afterInsertion;
            this.selectionStart++;
            this.selectionLength = 0;

            if (this.OnPreviewTextChanged())
            {
                this.backup.Restore();
            }
            else
            {
                this.OnTextChanged();
                this.OnSelectionChanged();
            }
        }

        public void Backspace()
        {
            this.backup.Save();

            // With the caret at 0 and nothing selected, nothing changes and no events are raised,
            // though a snapshot is still taken.
            if (this.SelectionStart > 0 || this.SelectionLength > 0)
            {
                var beforeDeletion = this.GetTextBeforeSelection();
                var afterDeletion = this.GetTextAfterSelection();
                // With a selection, only the selected text is removed; otherwise one character
                // before the caret is removed. "abc" with the caret at 2 becomes "ac" with the
                // caret at 1.
                int charsToDeletePreSelection = this.SelectionLength != 0 ? 0 : 1;

                this.text = beforeDeletion.Remove(beforeDeletion.Length - charsToDeletePreSelection, charsToDeletePreSelection) + afterDeletion;
                this.selectionStart -= charsToDeletePreSelection;
                this.selectionLength = 0;

                if (this.OnPreviewTextChanged())
                {
                    this.backup.Restore();
                }
                else
                {
                    this.OnTextChanged();
                    this.OnSelectionChanged();
                }
            }
        }

        public void Clear()
        {
            this.backup.Save();
            this.text = string.Empty;
            this.selectionStart = 0;
            this.selectionLength = 0;

            if (this.OnPreviewTextChanged())
            {
                this.backup.Restore();
            }
            else
            {
                this.OnTextChanged();
                this.OnSelectionChanged();
            }
        }

        /// <summary>
        /// Empties the field without a snapshot, preview or events;
        /// AutocompleteBehavior.ClearAutocompleteResults uses it to reset silently.
        /// </summary>
        public void Restart()
        {
            this.text = string.Empty;
            this.selectionStart = 0;
            this.selectionLength = 0;
        }

        public void Del()
        {
            this.backup.Save();

            // Proceeds when there is a selection or a character after the caret. It removes the
            // selection, or else one following character, and the caret start does not move.
            if (this.SelectionStart + this.SelectionLength < this.Text.Length || this.SelectionLength > 0)
            {
                var beforeDeletion = this.GetTextBeforeSelection();
                var afterDeletion = this.GetTextAfterSelection();
                int charsToDeletePostSelection = this.SelectionLength != 0 ? 0 : 1;

                this.text = beforeDeletion + afterDeletion.Remove(0, charsToDeletePostSelection);
                this.selectionLength = 0;

                if (this.OnPreviewTextChanged())
                {
                    this.backup.Restore();
                }
                else
                {
                    this.OnTextChanged();
                    this.OnSelectionChanged();
                }
            }
        }

        public void Left()
        {
            if (this.SelectionStart > 0)
            {
                // With a selection, Left collapses the caret to the selection start; otherwise it
                // moves one character left. Because start must be above 0, a selection starting at
                // 0 is left as it is.
                int changeInCaretPosition = this.SelectionLength == 0 ? -1 : 0;
                this.selectionStart = Math.Max(0, this.SelectionStart + changeInCaretPosition);
                this.selectionLength = 0;
                this.OnSelectionChanged();
            }
        }

        public void Right()
        {
            // Right collapses the caret to the selection end, or otherwise moves one character
            // right, capped at the text length. "apple" with start 2 and length 3 puts the caret
            // at 5.
            if (this.SelectionStart < this.Text.Length || (this.SelectionStart + this.SelectionLength < this.Text.Length))
            {
                int changeInCaretPosition = this.SelectionLength != 0 ? 0 : 1;
                this.selectionStart = Math.Min(this.SelectionStart + this.SelectionLength + changeInCaretPosition, this.Text.Length);
                this.selectionLength = 0;
                this.OnSelectionChanged();
            }
        }

        public void Paste(string enteredText)
        {
            this.backup.Save();
            var beforeInsertion = this.GetTextBeforeSelection();
            var afterInsertion = this.GetTextAfterSelection();
            this.text = beforeInsertion + enteredText + afterInsertion;
            // The caret ends just after the pasted text.
            this.selectionStart += enteredText.Length;
            this.selectionLength = 0;

            if (this.OnPreviewTextChanged())
            {
                this.backup.Restore();
            }
            else
            {
                this.OnTextChanged();
                this.OnSelectionChanged();
            }
        }

        /// <summary>
        /// Returns true if any handler set Cancel, and false when there are no subscribers.
        /// </summary>
        private bool OnPreviewTextChanged()
        {
            var args = new System.ComponentModel.CancelEventArgs();
            if (PreviewTextChanged != null)
                this.PreviewTextChanged(this, args);
            return args.Cancel;
        }

        /// <summary>
        /// Both substring helpers require start and start plus length to lie within the text.
        /// </summary>
        private string GetTextAfterSelection()
        {
            return this.Text.Substring(this.SelectionStart + this.SelectionLength);
        }

        private string GetTextBeforeSelection()
        {
            return this.Text.Substring(0, this.SelectionStart);
        }

        private void OnTextChanged()
        {
            if (this.TextChanged != null)
                this.TextChanged(this, new RoutedEventArgs());
        }

        private void OnTextChangedByUserInteraction()
        {
            if (this.TextChangedByUserInteraction != null)
                this.TextChangedByUserInteraction(this, null);
        }

        private void OnPreviewTextChangedByUserInteraction()
        {
            if (this.PreviewTextChangedByUserInteraction != null)
                this.PreviewTextChangedByUserInteraction(this, null);
        }

        private void OnSelectionChanged()
        {
            if (this.SelectionChanged != null)
                this.SelectionChanged(this, new RoutedEventArgs());
        }

        /// <summary>
        /// Copies the owner's fields directly, bypassing the property setters, so restoring raises
        /// no events.
        /// </summary>
        private class Backup
        {
            private GenericTextSource textSource;
            private string text;
            private int selectionStart;
            private int selectionLength;

            public Backup(GenericTextSource textSource)
            {
                this.textSource = textSource;
            }

            public void Save()
            {
                this.text = this.textSource.text;
                this.selectionStart = this.textSource.selectionStart;
                this.selectionLength = this.textSource.selectionLength;
            }

            public void Restore()
            {
                this.textSource.text = this.text;
                this.textSource.selectionStart = this.selectionStart;
                this.textSource.selectionLength = this.selectionLength;
            }
        }
    }
}

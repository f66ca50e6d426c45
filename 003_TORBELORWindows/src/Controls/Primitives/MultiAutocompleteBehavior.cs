/*
 * Extends AutocompleteBehavior for text that holds several entries split by Separators, which are
 * comma and semicolon by default. Each time the cache refreshes, it works out the text entered
 * between the old caret and the new one. A single typed separator writes the current match's text
 * into the entry before it and stores the match in MatchingItems at that entry's position. Any
 * other change rebuilds MatchingItems by looking up each separated segment.
 */
using System.Collections.Generic;
using System.Linq;
using System;
namespace TORBELOR.Windows.Controls.Primitives
{
    internal class MultiAutocompleteBehavior : AutocompleteBehavior
    {
        public MultiAutocompleteBehavior()
        {
            this.ChangedText = string.Empty;
            this.Separators = new char[] { ',', ';' };
            this.MatchingItems = new List<object>();
        }

        public IList<object> MatchingItems
        {
            get;
            private set;
        }

        public char[] Separators
        {
            get;
            set;
        }

        public string ChangedText
        {
            get;
            private set;
        }

        public object CurrentItem
        {
            get;
            private set;
        }

        protected override void UpdateTextSourceStateCache()
        {
            var changedText = string.Empty;
            var newTextLength = this.TextSource.Text.Length;

            // The changed text runs from the old caret to the new caret. For "ab,c" with the old
            // caret at 3 and the new one at 4, it is "c". It is taken only when the text changed
            // and still reaches the old caret.
            if (this.TextSourceTextChangeDetected() && newTextLength >= this.LastSelectionStart)
            {
                int charactersChanged = Math.Max(0, this.TextSource.SelectionStart - this.LastSelectionStart);
                changedText = this.TextSource.Text.Substring(this.LastSelectionStart, charactersChanged);
            }

            this.ChangedText = changedText;
            if (changedText.Length == 1)
            {
                char character = changedText.First();
                this.OnCharacterEntered(character);
            }
            else
            {
                this.OnTextReset();
            }

            // The base cache is updated last, so that OnCharacterEntered still sees the caret from
            // before this change in LastSelectionStart.
            base.UpdateTextSourceStateCache();
        }

        private void OnTextReset()
        {
            var textArray = this.TextSource.Text.Split(this.Separators);
            this.MatchingItems.Clear();
            // Each segment is looked up by exact string equality of item or text, and the FindItem
            // result is stored in segment order.
            foreach (var item in textArray.Select(s => this.ItemSearch.FindItem(itemOrText => itemOrText != null && object.Equals(itemOrText.ToString(), s), this.TextRetriever)).ToList())
            {
                this.MatchingItems.Add(item);
            }
        }

        protected virtual void OnCharacterEntered(char character)
        {
            string current, before, after;
            this.ExtractCurrentText(out current, out before, out after);

            if (this.Separators.Contains(character))
            {
                this.TextSource.Text = before + (string)this.TextRetriever.GetValue(this.MatchingItem) + after;
                // The entry's index equals the number of separators before it, and the list is
                // padded with nulls so that index exists.
                this.CurrentItemIndex = before.Count(c => this.Separators.Contains(c));
                while (this.MatchingItems.Count <= this.CurrentItemIndex)
                {
                    this.MatchingItems.Add(null);
                }
                this.MatchingItems[this.CurrentItemIndex] = this.MatchingItem;
            }
        }

        public void ExtractCurrentText(out string current, out string before, out string after)
        {
            var text = this.TextSource.Text;
            var caretPosition = this.LastSelectionStart;

            var beforeCaret = text.Substring(0, caretPosition);
            var afterCaret = text.Substring(caretPosition);

            // For "ab,cd;ef" with the caret at 4, lastSeparator is 3 and firstSeparator is 1. This
            // gives current "cd", before "ab," and after ";ef". With no separator after the caret,
            // the rest of the text belongs to the current entry.
            int lastSeparator = beforeCaret.LastIndexOfAny(this.Separators) + 1;
            int firstSeparator = afterCaret.IndexOfAny(Separators);

            current = beforeCaret.Substring(lastSeparator) + (firstSeparator < 0 ? afterCaret : afterCaret.Substring(0, firstSeparator));
            before = beforeCaret.Substring(0, lastSeparator);
            after = firstSeparator < 0 ? string.Empty : afterCaret.Substring(firstSeparator, afterCaret.Length - firstSeparator);
        }

        public int CurrentItemIndex
        {
            get;
            private set;
        }
    }
}

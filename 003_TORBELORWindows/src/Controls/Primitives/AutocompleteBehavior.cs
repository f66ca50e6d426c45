/*
 * Tracks autocomplete state over an ITextSource. When the source previews a change, it extracts
 * the typed text, meaning the text minus the selected suggestion. It then searches items through
 * ItemSearch and TextRetriever with a predicate built from TextSearchMode, records the match and
 * its index, and may write the match's text back with the completed tail selected. LastText,
 * LastSelectionStart and LastSelectionLength cache the source state, and the textChanging and
 * selectionChanging flags stop the behavior from reacting to its own writes. A dispatcher timer,
 * restarted on each non-empty text change, clears the typed text and the match after
 * AutoCompleteTimeout. TextSource, ItemSearch and TextRetriever are dereferenced without null
 * checks.
 */
using System;
using System.Linq;
using System.Windows;
namespace TORBELOR.Windows.Controls.Primitives
{
    /// <summary>
    /// Implements AutocompleteBehavior.
    /// </summary>
    public class AutocompleteBehavior
    {
        private ITextSource textSource;
        private object matchingItem;
        /// <summary>
        /// True while this behavior writes to the source; the preview handler then skips matching,
        /// so its own writes do not start another search.
        /// </summary>
        private bool textChanging;
        /// <summary>
        /// True while reacting to a selection change; it stops the completion from being written
        /// back into the source.
        /// </summary>
        private bool selectionChanging;
        private System.Windows.Threading.DispatcherTimer autocompleteTimeout;

        public event EventHandler MatchingItemChanged;

        public event EventHandler CurrentTextChanged;

        static AutocompleteBehavior()
        {
            // Defaults to one second and is shared by all instances. An instance reads it only
            // when it first creates its timer.
            AutoCompleteTimeout = new TimeSpan(0, 0, 1);
        }

        private string currentText = string.Empty;

        public AutocompleteBehavior()
        {
            this.TextSearchMode = TORBELOR.Windows.Controls.TextSearchMode.StartsWith;
            AllowCustomText = true;
            // By default every index is selectable; FindMatchingItem filters search results
            // through this.
            this.IsIndexSelectable = index => true;
        }

        public static TimeSpan AutoCompleteTimeout { set; get; }

        public Func<int, bool> IsIndexSelectable { set; get; }

        public IValueRetriever TextRetriever { get; set; }

        public IItemSearchControl ItemSearch { get; set; }

        public bool AllowCustomText { get; set; }

        public ITextSource TextSource
        {
            get
            {
                return this.textSource;
            }
            set
            {
                if (this.textSource != null)
                {
                    this.textSource.PreviewTextChanged -= this.TextSourcePreviewTextChanged;
                    this.textSource.TextChanged -= this.TextSourceTextChanged;
                    this.textSource.SelectionChanged -= this.TextSourceSelectionChanged;
                }

                this.textSource = value;

                if (this.textSource != null)
                {
                    this.textSource.PreviewTextChanged += this.TextSourcePreviewTextChanged;
                    this.textSource.TextChanged += this.TextSourceTextChanged;
                    this.textSource.SelectionChanged += this.TextSourceSelectionChanged;

                    // When a newly attached source differs from the cached state, the cache is
                    // refreshed so later change checks compare against this source.
                    if (this.TextSourceSelectionChangeDetected() || this.TextSourceTextChangeDetected())
                    {
                        this.UpdateTextSourceStateCache();
                    }
                }
            }
        }

        protected string LastText { get; private set; }

        protected int LastSelectionStart { get; private set; }

        protected int LastSelectionLength { get; private set; }

        public TextSearchMode TextSearchMode { get; set; }

        public string CurrentText
        {
            get { return this.currentText; }
        }

        public object MatchingItem
        {
            get
            {
                return this.matchingItem;
            }
            private set
            {
                if (this.matchingItem != value)
                {
                    this.matchingItem = value;
                    this.OnMatchingItemChanged();
                }
            }
        }

        /// <summary>
        /// Index of the last match, or -1 when there is none; repeated-key cycling in
        /// FindMatchingItem continues from here.
        /// </summary>
        private int MatchingIndex { get; set; }

        public bool IsFullMatch(object item)
        {
            var itemText = this.TextRetriever.GetValue(item);
            // object.Equals on strings is an exact, case-sensitive comparison; an item with null
            // text never counts as a full match.
            return itemText != null && object.Equals(this.CurrentText, itemText);
        }

        public bool SetCurrentText(string text)
        {
            if (this.currentText != text)
            {
                bool isInMiddleOfString = this.TextSource.SelectionStart < this.TextSource.Text.Length;
                // Completion happens only when the caret is at the end and the new text is not a
                // prefix of the old one. Going from "ab" to "abc" completes; deleting from "abc"
                // to "ab" does not.
                bool shouldAutocomplete = !this.currentText.StartsWith(text, StringComparison.CurrentCulture) && !isInMiddleOfString;

                // Passed by ref because the search may shorten the text when cycling on a repeated
                // character.
                IItemSearchResult match = this.FindMatchingItem(ref text);

                // Returns true when the edit should be rejected; the preview handler uses this as
                // Cancel.
                return this.UpdateMatchingItemAndPerformAutocomplete(text, shouldAutocomplete, match);
            }

            return false;
        }

        internal void ResetAutoCompleteTimeout()
        {
            // The timer is created on first use.
            if (this.autocompleteTimeout == null)
            {
                this.autocompleteTimeout = new System.Windows.Threading.DispatcherTimer();
                this.autocompleteTimeout.Interval = AutoCompleteTimeout;
                this.autocompleteTimeout.Tick += this.OnAutocompleteTimeout;
            }

            // Stop followed by Start restarts the interval, so the timeout counts from the latest
            // change.
            this.autocompleteTimeout.Stop();
            this.autocompleteTimeout.Start();
        }

        private void OnAutocompleteTimeout(object sender, EventArgs e)
        {
            this.ClearAutocompleteResults();
        }

        internal void ClearAutocompleteResults()
        {
            this.autocompleteTimeout.Stop();
            // The field is set directly, so MatchingItemChanged is not raised here.
            this.matchingItem = null;
            this.currentText = string.Empty;

            // GenericTextSource.Restart empties the text without raising events; other sources are
            // cleared through Clear.
            var generic = this.TextSource as GenericTextSource;
            if (generic != null)
            {
                generic.Restart();
            }
            else
            {
                this.TextSource.Clear();
            }
        }

        /// <summary>
        /// Removes the selected run, which after a completion is the suggested tail. Text "Apple"
        /// with selection start 2 and length 3 gives "Ap". With the selection at 0, the whole text
        /// is returned.
        /// </summary>
        protected virtual string ExtractCurrentText()
        {
            var text = this.TextSource.Text;
            var selectionStart = this.TextSource.SelectionStart;

            if (selectionStart == 0)
            {
                return text;
            }

            return text.Remove(selectionStart, this.TextSource.SelectionLength);
        }

        protected bool UpdateCurrentText()
        {
            return this.SetCurrentText(this.ExtractCurrentText());
        }

        private void OnMatchingItemChanged()
        {
            if (this.MatchingItemChanged != null)
            {
                this.MatchingItemChanged(this, EventArgs.Empty);
            }
        }

        private void OnCurrentTextChanged()
        {
            if (this.CurrentTextChanged != null)
            {
                this.CurrentTextChanged(this, EventArgs.Empty);
            }
        }

        private bool UpdateMatchingItemAndPerformAutocomplete(string text, bool shouldAutocomplete, IItemSearchResult match)
        {
            this.textChanging = true;

            try
            {
                // When custom text is not allowed, non-empty text with no match returns true so
                // the edit is cancelled and the state stays unchanged. Empty text is always
                // accepted.
                if (!this.AllowCustomText && match == null && !string.IsNullOrEmpty(text))
                {
                    return true;
                }

                this.currentText = text;
                this.MatchingItem = match == null ? null : match.Item;
                this.MatchingIndex = match == null ? -1 : match.Index;

                if (shouldAutocomplete && !this.selectionChanging)
                {
                    var matchingItemText = match == null ? null : TextSearch.ConvertToPlainText(match.Value);

                    this.UpdateTextSource(text, matchingItemText);
                    // In case-insensitive modes the source now holds the item's casing, so the
                    // current text is read back from it. Typing "ap" with a match of "Apple"
                    // leaves "Apple" with 2..5 selected, and currentText becomes "Ap".
                    if (!this.TextSearchMode.IsCaseSensitive())
                    {
                        this.currentText = this.ExtractCurrentText();
                    }
                }

                this.OnCurrentTextChanged();

                return false;
            }
            finally
            {
                this.textChanging = false;
            }
        }

        private IItemSearchResult FindMatchingItem(ref string text)
        {
            var predicate = this.CreateTextMatchFunc(text);
            var matches = this.ItemSearch.FindItems(predicate, this.TextRetriever).Where(m => this.IsIndexSelectable(m.Index));
            IItemSearchResult match;

            // Repeated-key cycling: if nothing matches two identical characters such as "bb", the
            // search falls back to "b". It takes the first match after the previous match's index,
            // and the Union wraps around to earlier indexes, so pressing the same key steps
            // through items starting with that letter.
            if (!matches.Any() && (text.Length == 2 && text[0] == text[1]))
            {
                text = text.Substring(0, 1);
                predicate = this.CreateTextMatchFunc(text);
                matches = this.ItemSearch.FindItems(predicate, this.TextRetriever).Where(m => this.IsIndexSelectable(m.Index));
                match = matches.Where(m => m.Index > this.MatchingIndex).Union(matches.Where(m => m.Index <= this.MatchingIndex)).FirstOrDefault();
            }
            else
            {
                var t = text;
                // A value equal to the text is preferred; otherwise the first match in search
                // order is used.
                match = matches.FirstOrDefault(m => object.Equals(m.Value, t));
                if (match == null)
                {
                    match = matches.FirstOrDefault();
                }
            }

            return match;
        }

        protected virtual void UpdateTextSource(string text, string matchingItemText)
        {
            // In Contains mode, or with no match, the typed text is kept because the match cannot
            // be appended after it. Otherwise the full item text is written.
            this.TextSource.Text = matchingItemText == null || this.TextSearchMode.IsContains() ? text : matchingItemText;
            // Selects the completed tail and updates the cache at the same time, so these writes
            // are not seen as user edits. For typed "ap" and item "apple", the selection start is
            // 2 and the length is 3.
            this.TextSource.SelectionStart = this.LastSelectionStart = text.Length;
            this.TextSource.SelectionLength = this.LastSelectionLength = this.TextSource.Text.Length - text.Length;
        }

        protected bool TextSourceSelectionChangeDetected()
        {
            return this.LastSelectionStart != this.TextSource.SelectionStart ||
                   this.LastSelectionLength != this.TextSource.SelectionLength;
        }

        protected bool TextSourceTextChangeDetected()
        {
            return this.LastText != this.TextSource.Text;
        }

        protected virtual void UpdateTextSourceStateCache()
        {
            this.LastSelectionStart = this.TextSource.SelectionStart;
            this.LastSelectionLength = this.TextSource.SelectionLength;
            this.LastText = this.TextSource.Text;
        }

        private Predicate<object> CreateTextMatchFunc(string text)
        {
            // Empty text matches no item.
            if (string.IsNullOrEmpty(text))
            {
                return itemText => false;
            }

            var matches = CreatePartialMatchFunc(text, this.TextSearchMode);
            // Item values are converted to plain text before the mode's comparison is applied.
            return value => matches(TextSearch.ConvertToPlainText(value));
        }

        private static Func<string, bool> CreatePartialMatchFunc(string text, TextSearchMode mode)
        {
            if (mode.IsContains())
            {
                if (mode.IsCaseSensitive())
                {
                    return itemText => itemText.Contains(text);
                }
                else
                {
                    return itemText => itemText.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1;
                }
            }
            else if (mode.IsStartsWith())
            {
                // StartsWith compares ordinally, ignoring case unless the mode is case-sensitive.
                var comparison = mode.IsCaseSensitive() ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                return itemText => itemText.StartsWith(text, comparison);
            }

            return null;
        }

        private void TextSourcePreviewTextChanged(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The cache is synced with the source before matching runs.
            if (this.TextSourceSelectionChangeDetected() || this.TextSourceTextChangeDetected())
            {
                this.UpdateTextSourceStateCache();
            }

            if (!this.textChanging)
            {
                // Cancel tells the source to reject the edit; it is set only for edits this
                // behavior did not make itself.
                e.Cancel = this.UpdateCurrentText();
            }
        }

        private void TextSourceTextChanged(object sender, EventArgs e)
        {
            // The timeout runs only while the source has text.
            if (!string.IsNullOrEmpty(this.TextSource.Text))
            {
                this.ResetAutoCompleteTimeout();
            }

            this.UpdateTextSourceStateCache();
        }

        private void TextSourceSelectionChanged(object sender, EventArgs e)
        {
            if (this.TextSourceSelectionChangeDetected() || this.TextSourceTextChangeDetected())
            {
                this.UpdateTextSourceStateCache();

                // Moving the caret re-extracts the typed text and updates the match, while the
                // flag stops a completion from rewriting the source.
                this.selectionChanging = true;

                try
                {
                    this.UpdateCurrentText();
                }
                finally
                {
                    this.selectionChanging = false;
                }
            }
        }
    }
}

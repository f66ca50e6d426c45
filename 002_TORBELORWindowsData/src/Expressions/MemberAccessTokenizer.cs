/*
 * Splits a member path into property and indexer tokens by walking it one character at a time with
 * a shared cursor. GetTokens makes a fresh tokenizer per call, so the cursor and token list are
 * never reused. Tokenize skips dots and whitespace, hands '[' to AddIndexer and anything else to
 * AddProperty, and each of these advances the cursor past what it consumed. For example,
 * "Orders[0].Name" gives Orders, an indexer with the argument "0" (kept as a string), and Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class MemberAccessTokenizer
    {
        private readonly string memberPath;

        int currentIndex;
        
        const string TokenSeparators = ".[]";
        
        const char IndexerEscapeChar = '^';

        private List<IMemberAccessToken> parsedTokens = new List<IMemberAccessToken>();

        private MemberAccessTokenizer(string memberPath)
        {
            // A null or empty path becomes an empty path, which yields no tokens.
            if (string.IsNullOrEmpty(memberPath))
            {
                this.memberPath = string.Empty;
            }
            else
            {
                this.memberPath = memberPath.Trim();
            }
        }

        private IEnumerable<IMemberAccessToken> Tokenize()
        {
            while (HasMoreCharecters)
            {
                char currentChar = CurrentChar;
                if (char.IsWhiteSpace(currentChar) || currentChar == '.')
                {
                    MoveToNextChar();
                    continue;
                }

                if (currentChar == '[')
                {
                    AddIndexer();
                    continue;
                }

                AddProperty();
            }

            return parsedTokens;
        }

        private void AddProperty()
        {
            // The first character is taken before any separator test, and reading stops at '.',
            // '[' or ']'. Whitespace inside a name is kept; only the ends are trimmed.
            int tokenStartIndex = currentIndex;
            while (HasMoreCharecters)
            {
                MoveToNextChar();
                if (IsCurrentCharTokenSeparator)
                    break;
            }
            var propertyName = memberPath.Substring(tokenStartIndex, currentIndex - tokenStartIndex).Trim();

            if (!string.IsNullOrEmpty(propertyName))
            {
                parsedTokens.Add(new PropertyToken(propertyName));
            }
        }

        private void AddIndexer()
        {
            var propertyValues = new List<object>();
            var propValueBuilder = new StringBuilder();
            // Tracks bracket depth: the outermost '[' and ']' are dropped while inner ones are
            // kept as text, so "[[x]]" yields the single argument "[x]".
            int counter = 0;
            bool needEscape = false;
            do
            {
                switch (CurrentChar)
                {
                    case '[':
                        if (counter > 0)
                            propValueBuilder.Append('[');
                        counter++;
                        break;
                    case ']':
                        counter--;
                        // A closing bracket with nothing collected adds no argument, so "[]" gives
                        // an indexer with no arguments.
                        if (propValueBuilder.Length > 0)
                        {
                            if (counter > 0)
                                propValueBuilder.Append(']');
                            else
                            {
                                var propertyValue = propValueBuilder.ToString();
                                propValueBuilder.Length = 0;
                                propertyValues.Add(propertyValue);
                            }
                        }
                        break;
                    // The character after '^' is copied as plain text, so "[a^]b]" yields the
                    // argument "a]b".
                    case IndexerEscapeChar:
                        needEscape = true;
                        break;
                    // Commas split arguments, so "[a,b]" yields "a" and "b".
                    case ',':
                        propertyValues.Add(propValueBuilder.ToString());
                        propValueBuilder.Length = 0;
                        break;
                    default:
                        propValueBuilder.Append(CurrentChar);
                        break;
                }
                if (needEscape)
                {
                    MoveToNextChar();
                    propValueBuilder.Append(CurrentChar);
                    needEscape = false;
                }
                MoveToNextChar();
            }
            while (counter != 0 && HasMoreCharecters);
            parsedTokens.Add(
                new IndexerToken(propertyValues));
        }

        private bool HasMoreCharecters
        {
            get { return currentIndex < memberPath.Length; }
        }

        private void MoveToNextChar()
        {
            currentIndex++;
        }

        private char CurrentChar
        {
            get
            {
                // Returns '\0' past the end instead of throwing.
                return currentIndex < memberPath.Length ? memberPath[currentIndex] : '\0';
            }
        }

        private bool IsCurrentCharTokenSeparator
        {
            get { return TokenSeparators.IndexOf(CurrentChar) >= 0; }
        }

        internal static IEnumerable<IMemberAccessToken> GetTokens(string memberPath)
        {
            var tokenizer = new MemberAccessTokenizer(memberPath);
            return tokenizer.Tokenize();
        }
    }
}

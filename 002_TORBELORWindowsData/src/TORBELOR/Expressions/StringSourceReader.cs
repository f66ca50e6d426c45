using System;
using System.IO;

namespace TORBELOR.Expressions
{
    /// <summary>
    /// Reads formula text one character at a time and knows the position of the next character.
    /// </summary>
    internal class StringSourceReader : IDisposable
    {
        private readonly StringReader reader;

        public StringSourceReader(string text)
        {
            reader = new StringReader(text ?? string.Empty);
        }

        /// <summary>
        /// The offset of the next character in the text.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// The next character, or -1 at the end, without consuming it.
        /// </summary>
        public int Peek()
        {
            return reader.Peek();
        }

        /// <summary>
        /// Consumes the next character; -1 at the end.
        /// </summary>
        public int Read()
        {
            var c = reader.Read();
            if (c >= 0)
            {
                Position++;
            }

            return c;
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}

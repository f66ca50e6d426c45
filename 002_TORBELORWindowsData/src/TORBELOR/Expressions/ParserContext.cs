namespace TORBELOR.Expressions
{
    /// <summary>
    /// What one parse reads from and reports its errors to.
    /// </summary>
    internal class ParserContext
    {
        public ParserContext(StringSourceReader reader, ParserErrorListener errorListener)
        {
            Reader = reader;
            ErrorListener = errorListener;
        }

        public StringSourceReader Reader { get; }

        public ParserErrorListener ErrorListener { get; }
    }
}

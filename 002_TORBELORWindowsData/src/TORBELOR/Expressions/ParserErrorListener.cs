namespace TORBELOR.Expressions
{
    /// <summary>
    /// Receives the parser's errors; this base ignores them.
    /// </summary>
    internal class ParserErrorListener
    {
        public virtual void ReportError(SourceSpan span, string message)
        {
        }
    }

    /// <summary>
    /// Counts the parser's errors.
    /// </summary>
    internal class CountingParserErrorListener : ParserErrorListener
    {
        private int errorCount;

        public bool HasErrors => errorCount > 0;

        public override void ReportError(SourceSpan span, string message)
        {
            errorCount++;
        }
    }
}

namespace TORBELOR.Expressions
{
    /// <summary>
    /// Counts the errors the runtime finds while it translates a formula.
    /// </summary>
    internal class CountingRuntimeErrorListener
    {
        private int errorCount;

        public bool HasErrors => errorCount > 0;

        public virtual void ReportError(ExpressionNode node, string message)
        {
            errorCount++;
        }
    }
}

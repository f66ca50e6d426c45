namespace TORBELOR.Expressions
{
    /// <summary>
    /// A range of formula text, from Start (inclusive) to End (exclusive). The default value is
    /// invalid, as is <see cref="Invalid"/>.
    /// </summary>
    internal struct SourceSpan
    {
        public static readonly SourceSpan Invalid = new SourceSpan();

        private readonly bool isValid;

        public SourceSpan(int start, int end)
        {
            Start = start;
            End = end;
            isValid = start >= 0 && end >= start;
        }

        public int Start { get; }

        public int End { get; }

        public bool IsValid => isValid;
    }
}

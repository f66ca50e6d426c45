namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// A selected range: its Start and its End.
    /// </summary>
    /// <typeparam name="T">The type of the bounds.</typeparam>
    public struct SelectionRange<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionRange{T}"/> struct.
        /// </summary>
        /// <param name="start">The start of the range.</param>
        /// <param name="end">The end of the range.</param>
        public SelectionRange(T start, T end)
        {
            this.Start = start;
            this.End = end;
        }

        /// <summary>
        /// Gets the start of the range.
        /// </summary>
        public T Start { get; }

        /// <summary>
        /// Gets the end of the range.
        /// </summary>
        public T End { get; }
    }
}

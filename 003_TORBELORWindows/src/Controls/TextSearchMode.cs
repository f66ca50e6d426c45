namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// How typed text is matched against the text of the items.
    /// </summary>
    public enum TextSearchMode
    {
        StartsWith,
        StartsWithCaseSensitive,
        Contains,
        ContainsCaseSensitive
    }
}

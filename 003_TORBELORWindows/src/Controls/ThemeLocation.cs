namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// Where a theme's resources come from.
    /// </summary>
    public enum ThemeLocation
    {
        /// <summary>
        /// The theme ships with this assembly.
        /// </summary>
        BuiltIn
    }
}

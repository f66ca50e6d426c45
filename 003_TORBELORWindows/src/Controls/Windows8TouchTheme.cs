namespace TORBELOR.Windows.Controls
{
    /// <summary>Represents the Windows 8 theme optimized for touch.</summary>
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class Windows8TouchTheme : Theme
    {
    }
}

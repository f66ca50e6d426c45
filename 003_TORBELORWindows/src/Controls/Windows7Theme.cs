namespace TORBELOR.Windows.Controls
{
    /// <summary>Represents the Windows 7 theme.</summary>
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class Windows7Theme : Theme
    {
    }
}

namespace TORBELOR.Windows.Controls
{
    /// <summary>Represents the Windows 8 theme.</summary>
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class Windows8Theme : Theme
    {
    }
}

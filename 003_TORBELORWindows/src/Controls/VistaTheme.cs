namespace TORBELOR.Windows.Controls
{
    /// <summary>Represents the Windows Vista theme.</summary>
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class VistaTheme : Theme
    {
    }
}

namespace TORBELOR.Windows.Controls
{
    /// <summary>Represents the summer theme.</summary>
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class SummerTheme : Theme
    {
    }
}

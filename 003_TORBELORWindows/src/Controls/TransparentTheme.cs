namespace TORBELOR.Windows.Controls
{
    /// <summary>Represents the transparent window theme that Windows 7 and higher use for themes other than Aero if the
    /// OS has been configured to use semi-transparent window borders.</summary>
    [ThemeLocation(ThemeLocation.BuiltIn)]
    public class TransparentTheme : Theme
    {
    }
}

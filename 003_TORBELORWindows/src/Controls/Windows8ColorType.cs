namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// The Windows 8 colours that <see cref="Windows8Colors"/> binds to. The first six are 0..5 in
    /// this order, because Windows8Colors indexes its list of palette colour properties with them.
    /// </summary>
    public enum Windows8ColorType
    {
        Accent,
        Basic,
        Strong,
        Main,
        Marker,
        Validation,

        /// <summary>
        /// No palette colour; the default of the attached Color property.
        /// </summary>
        NonWindows8
    }
}

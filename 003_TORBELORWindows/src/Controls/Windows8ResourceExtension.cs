namespace TORBELOR.Windows.Controls
{
    using System.ComponentModel;

    /// <summary>Represent a markup extension for Windows 8.</summary>
    [EditorBrowsable(EditorBrowsableState.Always)]
    public sealed class Windows8ResourceExtension : ThemeResourceExtension<Windows8ResourceKey>
    {
        /// <summary>Initializes a new instance of the
        /// <see cref="Windows8ResourceExtension"/> class.</summary>
        public Windows8ResourceExtension()
        {
        }
    }
}

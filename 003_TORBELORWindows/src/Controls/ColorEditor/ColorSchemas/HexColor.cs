namespace TORBELOR.Windows.Controls.ColorEditor.ColorSchemas
{
    /// <summary>
    /// A colour as a hex string (RRGGBB or AARRGGBB, optionally led by # or 0x) or a known colour name.
    /// </summary>
    public class HexColor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HexColor"/> class.
        /// </summary>
        public HexColor(string value)
        {
            this.Value = value;
        }

        /// <summary>
        /// Gets the hex string or colour name.
        /// </summary>
        public string Value { get; private set; }
    }
}

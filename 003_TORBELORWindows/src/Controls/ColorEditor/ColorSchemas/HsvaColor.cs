namespace TORBELOR.Windows.Controls.ColorEditor.ColorSchemas
{
    /// <summary>
    /// A colour in the HSVA space: hue in degrees, saturation, value and alpha from 0 to 1.
    /// </summary>
    public class HsvaColor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HsvaColor"/> class.
        /// </summary>
        public HsvaColor(double hue, double saturation, double value, double alpha)
        {
            this.Hue = hue;
            this.Saturation = saturation;
            this.Value = value;
            this.Alpha = alpha;
        }

        /// <summary>
        /// Gets the hue in degrees (0-360).
        /// </summary>
        public double Hue { get; private set; }

        /// <summary>
        /// Gets the saturation (0-1).
        /// </summary>
        public double Saturation { get; private set; }

        /// <summary>
        /// Gets the value (brightness, 0-1).
        /// </summary>
        public double Value { get; private set; }

        /// <summary>
        /// Gets the opacity (0-1).
        /// </summary>
        public double Alpha { get; private set; }
    }
}

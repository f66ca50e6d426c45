namespace TORBELOR.Windows.Controls.ColorEditor.ColorSchemas
{
    /// <summary>
    /// A colour in the HLSA space: hue in degrees, luminance, saturation and alpha from 0 to 1.
    /// </summary>
    public class HlsaColor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HlsaColor"/> class.
        /// </summary>
        public HlsaColor(double hue, double luminance, double saturation, double alpha)
        {
            this.Hue = hue;
            this.Luminance = luminance;
            this.Saturation = saturation;
            this.Alpha = alpha;
        }

        /// <summary>
        /// Gets the hue in degrees (0-360).
        /// </summary>
        public double Hue { get; private set; }

        /// <summary>
        /// Gets the luminance (0-1).
        /// </summary>
        public double Luminance { get; private set; }

        /// <summary>
        /// Gets the saturation (0-1).
        /// </summary>
        public double Saturation { get; private set; }

        /// <summary>
        /// Gets the opacity (0-1).
        /// </summary>
        public double Alpha { get; private set; }
    }
}

namespace TORBELOR.Windows.Controls.ColorEditor.ColorSchemas
{
    /// <summary>
    /// A colour in the RGBA space: red, green and blue from 0 to 255, alpha from 0 to 1.
    /// </summary>
    public class RgbaColor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RgbaColor"/> class.
        /// </summary>
        public RgbaColor(double red, double green, double blue, double alpha)
        {
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
            this.Alpha = alpha;
        }

        /// <summary>
        /// Gets the red channel (0-255).
        /// </summary>
        public double Red { get; private set; }

        /// <summary>
        /// Gets the green channel (0-255).
        /// </summary>
        public double Green { get; private set; }

        /// <summary>
        /// Gets the blue channel (0-255).
        /// </summary>
        public double Blue { get; private set; }

        /// <summary>
        /// Gets the opacity (0-1).
        /// </summary>
        public double Alpha { get; private set; }
    }
}

namespace TORBELOR.Windows.Controls.ColorEditor.ColorSchemas
{
    /// <summary>
    /// A colour in the CMYKA space: cyan, magenta, yellow, key (black) and alpha from 0 to 1.
    /// </summary>
    public class CmykaColor
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CmykaColor"/> class.
        /// </summary>
        public CmykaColor(double cyan, double magenta, double yellow, double key, double alpha)
        {
            this.Cyan = cyan;
            this.Magenta = magenta;
            this.Yellow = yellow;
            this.Key = key;
            this.Alpha = alpha;
        }

        /// <summary>
        /// Gets the cyan component (0-1).
        /// </summary>
        public double Cyan { get; private set; }

        /// <summary>
        /// Gets the magenta component (0-1).
        /// </summary>
        public double Magenta { get; private set; }

        /// <summary>
        /// Gets the yellow component (0-1).
        /// </summary>
        public double Yellow { get; private set; }

        /// <summary>
        /// Gets the key (black) component (0-1).
        /// </summary>
        public double Key { get; private set; }

        /// <summary>
        /// Gets the opacity (0-1).
        /// </summary>
        public double Alpha { get; private set; }
    }
}

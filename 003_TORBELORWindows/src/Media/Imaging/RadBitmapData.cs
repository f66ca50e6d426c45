namespace TORBELOR.Windows.Media.Imaging
{
    /// <summary>
    /// The pixels of a decoded image, as the image decoders and encoders hand them on: one 32-bit
    /// ARGB value a pixel, row by row from the top left.
    /// </summary>
    public class RadBitmapData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadBitmapData"/> class.
        /// </summary>
        /// <param name="width">The width in pixels.</param>
        /// <param name="height">The height in pixels.</param>
        /// <param name="pixels">The ARGB pixels, width * height of them.</param>
        public RadBitmapData(int width, int height, int[] pixels)
        {
            this.Width = width;
            this.Height = height;
            this.Pixels = pixels;
        }

        /// <summary>
        /// Gets the width in pixels.
        /// </summary>
        public int Width { get; private set; }

        /// <summary>
        /// Gets the height in pixels.
        /// </summary>
        public int Height { get; private set; }

        /// <summary>
        /// Gets the ARGB pixels, row by row.
        /// </summary>
        public int[] Pixels { get; private set; }
    }
}

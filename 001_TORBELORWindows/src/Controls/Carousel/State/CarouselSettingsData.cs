namespace TORBELOR.Windows.Controls.Carousel.State
{
    /// <summary>
    /// Contains the settings of the carousel
    /// </summary>
    internal class CarouselSettingsData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CarouselSettingsData"/> class.
        /// </summary>
        /// <param name="itemCount">The item count.</param>
        /// <param name="viewPort">The view port.</param>
        public CarouselSettingsData(int itemCount, int viewPort)
        {
            this.ItemCount = itemCount;
            this.ViewPort = viewPort;
        }

        /// <summary>
        /// Gets the item count.
        /// </summary>
        /// <value>The item count.</value>
        public int ItemCount { get; private set; }

        /// <summary>
        /// Gets the view port.
        /// </summary>
        /// <value>The view port.</value>
        public int ViewPort { get; private set; }
    }
}

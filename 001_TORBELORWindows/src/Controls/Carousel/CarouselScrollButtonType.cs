namespace TORBELOR.Windows.Controls.Carousel
{
    /// <summary>
    /// Specifies the types of RadCarousel scroll buttons.
    /// </summary>
    public enum CarouselScrollButtonType
    {
        /// <summary>
        /// Scroll buttons which performs a page up command.
        /// </summary>
        PageUp = 0,

        /// <summary>
        /// Scroll buttons which performs a page down command.
        /// </summary>
        PageDown = 1,

        /// <summary>
        /// Scroll buttons which performs a page left command.
        /// </summary>
        PageLeft = 2,

        /// <summary>
        /// Scroll buttons which performs a page right command.
        /// </summary>
        PageRight = 3,

        /// <summary>
        /// Scroll buttons which performs an line up command.
        /// </summary>
        LineUp = 4,

        /// <summary>
        /// Scroll buttons which performs an line down command.
        /// </summary>
        LineDown = 5,

        /// <summary>
        /// Scroll buttons which performs an line left command.
        /// </summary>
        LineLeft = 6,

        /// <summary>
        /// Scroll buttons which performs an line right command.
        /// </summary>
        LineRight = 7,
    }
}

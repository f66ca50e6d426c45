/*
 * Carries the page being flipped for the book's page flip starting and completed routed events.
 * The page is set once by the constructor, and handlers cannot change it because its setter is
 * private.
 */
using System.Windows;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls {
    /// <summary>
    /// Provides data for the <see cref="RadBook.PageFlipStarting">PageFlipStarting</see> 
    /// and  <see cref="RadBook.PageFlipCompleted">PageFlipCompleted</see> events.
    /// </summary>
    public class PageFlipEventArgs : RadRoutedEventArgs {
        #region Properties

        #region Page

        /// <summary>
        /// Gets the <see cref="RadBookItem">Page</see> the <see cref="RadBook">RadBook</see> is flipping.
        /// </summary>
        public RadBookItem Page { get; private set; }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="PageFlipEventArgs" /> class.
        /// </summary>
        /// <param name="source">The <see cref="RadBook" /> object that raised the event.</param>
        /// <param name="page">The <see cref="RadBookItem" /> being flipped.</param>
        /// <param name="routedEvent">The event identifier associated with the <see cref="PageFlipEventArgs" /> class.</param>
        public PageFlipEventArgs(object source, RadBookItem page, RoutedEvent routedEvent)
            : base(routedEvent, source) {
            // The page is stored as given, and a null page is not rejected here. The base call
            // reverses the order to routed event first, source second.
            this.Page = page;
        }

        #endregion
    }
}

/*
 * Carries the fold position for the book's fold and unfold routed events. The position is fixed
 * when the argument is built and is read-only to handlers. Its setter is private, and only the
 * constructor assigns it.
 */
using System.Windows;
using TORBELOR.Windows.Controls;

namespace TORBELOR.Windows.Controls {
    /// <summary>
    /// Provides data for the <see cref="RadBook.Fold">Fold</see> and  
    /// <see cref="RadBook.Unfold">Unfold</see> events.
    /// </summary>
    public class FoldEventArgs : RadRoutedEventArgs {
        #region Properties

        #region Position

        /// <summary>
        /// Gets a value indicating the direction the <see cref="RadBook">RadBook</see> is folding or unfolding toward.
        /// </summary>
        public FoldPosition Position { get; private set; }

        #endregion

        #endregion

        #region Constructors
       
        /// <summary>
        /// Creates a new instance of the <see cref="FoldEventArgs" /> class.
        /// </summary>
        /// <param name="source">The <see cref="RadBook" /> object that raised the event.</param>
        /// <param name="position">
        /// The <see cref="FoldPosition">position</see> the 
        /// <see cref="RadBook">RadBook</see> is facing after the event completes.
        /// </param>        
        /// <param name="routedEvent">The event identifier associated with the <see cref="FoldEventArgs" /> class.</param>
        public FoldEventArgs(object source, FoldPosition position, RoutedEvent routedEvent)
            : base(routedEvent, source) {
            // The base constructor takes the routed event first and the source second, the reverse
            // of this constructor's own parameter order, so callers here pass the source first and
            // the routed event last.
            this.Position = position;
        }

        #endregion
    }
}

using System;

namespace TORBELOR.Windows.Controls.Primitives
{
    internal interface IAsyncItemSearch : IValueRetriever
    {
        /// <summary>
        /// Indicates that items (series of matches) have been found.
        /// </summary>
        event EventHandler<AsyncItemSearchEventArgs> ItemsFound;

        /// <summary>
        /// Initiates the search for items in the background.
        /// </summary>
        /// <param name="match">The predicate to match items in the source.</param>
        void FindItems(Predicate<object> match);
    }
}

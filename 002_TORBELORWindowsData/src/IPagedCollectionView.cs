/*
 * A view that shows its items one page at a time. The events are declared here, not on a base
 * interface, because WeakEvent looks them up on this type.
 */
using System;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Represents a collection view that supports paging.
    /// </summary>
    public interface IPagedCollectionView
    {
        /// <summary>
        /// Gets a value indicating whether the page index can change.
        /// </summary>
        bool CanChangePage { get; }

        /// <summary>
        /// Gets a value indicating whether the page index is changing.
        /// </summary>
        bool IsPageChanging { get; }

        /// <summary>
        /// Gets the number of known items in the view before paging is applied.
        /// </summary>
        int ItemCount { get; }

        /// <summary>
        /// Gets the zero-based index of the current page.
        /// </summary>
        int PageIndex { get; }

        /// <summary>
        /// Gets or sets the number of items on a page; 0 turns paging off.
        /// </summary>
        int PageSize { get; set; }

        /// <summary>
        /// Gets the total number of items in the view before paging is applied.
        /// </summary>
        int TotalItemCount { get; }

        /// <summary>
        /// Raised after the page index changed.
        /// </summary>
        event EventHandler<EventArgs> PageChanged;

        /// <summary>
        /// Raised before the page index changes; the change can be cancelled.
        /// </summary>
        event EventHandler<PageChangingEventArgs> PageChanging;

        /// <summary>
        /// Moves to the first page.
        /// </summary>
        bool MoveToFirstPage();

        /// <summary>
        /// Moves to the last page.
        /// </summary>
        bool MoveToLastPage();

        /// <summary>
        /// Moves to the page after the current one.
        /// </summary>
        bool MoveToNextPage();

        /// <summary>
        /// Moves to the page at the given index.
        /// </summary>
        bool MoveToPage(int pageIndex);

        /// <summary>
        /// Moves to the page before the current one.
        /// </summary>
        bool MoveToPreviousPage();
    }
}

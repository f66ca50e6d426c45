using System.Collections;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal static class CollectionViewExtensions
    {
        /// <summary>
        /// Gets a value indicating whether the source collection of the current view is of a particular type.
        /// </summary>
        /// <typeparam name="T">The type to check for.</typeparam>
        /// <returns>
        /// <c>true</c> if the source collection of the current view is assignable to the type; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSourceCollectionOfType<T>(this ICollectionView view)
        {
            if (view == null)
            {
                return false;
            }

            return view.SourceCollection is T;
        }

        /// <summary>
        /// Gets the source collection of a view, if the source collection implements <see cref="IList"/>.
        /// </summary>
        /// <returns>The source collection.</returns>
        public static IList GetSourceList(this ICollectionView view)
        {
            ICollectionView innerView = view.SourceCollection as ICollectionView;
            if (innerView != null && innerView != view)
            {
                return GetSourceList(innerView);
            }

            return view.SourceCollection as IList;
        }
    }
}

/*
 * Replaces a collection change notification with an Add or a Remove built from the state a
 * provider requests, so expanding or collapsing reaches listeners as items inserted or removed at
 * StartIndex. Without a provider, or for any other requested operation, the original arguments
 * pass through unchanged.
 */
using System.Collections.Specialized;

namespace TORBELOR.Windows.Data
{

    /// <summary>
    /// Changes event args according to requests by GroupDescriptions when ShoLastLevelItemsOnly is true.
    /// </summary>
    internal class CollectionChangeTranslator
    {
        /// <summary>
        /// Gets or sets the achieved state of NotitifyCollectionStateProvider objects- it describes what type of operation should be done and with what item.
        /// </summary>
        public INotifyCollectionStateProvider Provider { get; set; }

        /// <summary>
        /// Initializes a new instance of the CollectionChangeTranslator class.
        /// </summary>
        public CollectionChangeTranslator(INotifyCollectionStateProvider provider)
        {
            this.Provider = provider;
        }

        /// <summary>
        /// Returns overriden NotifyCollectionChangedEventArgs based on the state of the Provider if it's was not null. Otherwise the original e is returned.
        /// </summary>
        /// <param name="e">The original NotifyCollectionChangedEventArgs passed from the collection.</param>
        /// <returns>Either the original NotifyCollectionChangedEventArgs or a translated one.</returns>
        internal NotifyCollectionChangedEventArgs TranslateArgs(NotifyCollectionChangedEventArgs e)
        {
            // Provider is settable, so setting it to null turns translation off.
            if (this.Provider != null)
            {
                NotifyCollectionState state = this.Provider.RequestedState;
                if (state.Operation == NotifyCollectionAction.Expand || state.Operation == NotifyCollectionAction.Add)
                {
                    // Expand and Add both map to Add: UpdateItems are reported as inserted at
                    // StartIndex, and the incoming arguments are ignored.
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, state.UpdateItems.ToObjectList(), state.StartIndex);
                }
                else if (state.Operation == NotifyCollectionAction.Collapse || state.Operation == NotifyCollectionAction.Remove)
                {
                    // Collapse and Remove likewise both become a Remove of UpdateItems starting at
                    // StartIndex.
                    return new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, state.UpdateItems.ToObjectList(), state.StartIndex);
                }
            }

            return e;
        }
    }
}

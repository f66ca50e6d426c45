using System.Collections.Specialized;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// This class serves as a wrapper for the state of CollectionChanged event. It supports two NotifyCollectionChangedEventArgs. This can be useful for Move or Replace operations.
    /// When two NotifyCollectionChangedEventArgs are available each of them reflect a phase of the operation- remove or add.
    /// </summary>
    internal class CollectionChangedArguments
    {
        /// <summary>
        /// Gets or sets the first NotifyCollectionChangedEventArgs of CollectionChanged event.
        /// </summary>
        public NotifyCollectionChangedEventArgs First { get; set; }

        /// <summary>
        /// Gets or sets the second NotifyCollectionChangedEventArgs of CollectionChanged event.
        /// </summary>
        public NotifyCollectionChangedEventArgs Second { get; set; }
    }
}

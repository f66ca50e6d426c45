/*
 * Holds the arguments of one bracketed indexer step of a member path, as a read-only collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TORBELOR.Windows.Data.Expressions
{
    internal class IndexerToken : IMemberAccessToken
    {
        readonly ReadOnlyCollection<object> arguments;

        public IndexerToken(IEnumerable<object> arguments)
        {
            this.arguments = arguments.ToReadOnlyCollection();
        }

        /// <summary>
        /// The cast selects the enumerable overload; without it the call would resolve to this
        /// constructor.
        /// </summary>
        public IndexerToken(params object[] arguments) : this((IEnumerable<object>) arguments) { }

        public ReadOnlyCollection<object> Arguments
        {
            get { return this.arguments; }
        }
    }
}

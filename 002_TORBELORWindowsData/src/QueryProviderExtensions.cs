/*
 * Classifies a LINQ query provider by the full name of its runtime type, using one exact match and
 * two substring checks.
 */
using System;
using System.Linq;

namespace TORBELOR.Windows.Data
{
    internal static class QueryProviderExtensions
    {
        public static bool IsEntityFrameworkProvider( this IQueryProvider provider )
        {
            return provider.GetType().FullName == "System.Data.Objects.ELinq.ObjectQueryProvider";
        }

        public static bool IsLinqToObjectsProvider( this  IQueryProvider provider )
        {
            // Matches the System.Linq EnumerableQuery types that AsQueryable produces over
            // in-memory sequences.
            return provider.GetType().FullName.Contains( "EnumerableQuery" );
        }

        public static bool IsOpenAccessProvider( this IQueryProvider provider )
        {
            return provider.GetType().FullName.Contains( "TORBELOR.OpenAccess" );
        }
    }
}

/*
 * Sorts a TextSearchMode into two independent traits: whether matching is case sensitive, and
 * whether it is a starts-with or a contains match. A mode matching none of the named values
 * returns false from every method.
 */
using System;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.Controls
{
    static class TextSearchModeExtensions
    {
        public static Boolean IsCaseSensitive(this TextSearchMode mode)
        {
            return (mode == TextSearchMode.ContainsCaseSensitive) || (mode == TextSearchMode.StartsWithCaseSensitive);
        }

        public static Boolean IsStartsWith(this TextSearchMode mode)
        {
            return (mode == TextSearchMode.StartsWith) || (mode == TextSearchMode.StartsWithCaseSensitive);
        }

        public static Boolean IsContains(this TextSearchMode mode)
        {
            return (mode == TextSearchMode.Contains) || (mode == TextSearchMode.ContainsCaseSensitive);
        }

    }
}

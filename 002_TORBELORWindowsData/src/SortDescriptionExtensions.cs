/*
 * Turns a SortDescription into a SortDescriptor with the same member and direction, or returns
 * null when the property name is null or empty.
 */
using System;
using System.ComponentModel;

namespace TORBELOR.Windows.Data
{
    internal static class SortDescriptionExtensions
    {
        public static SortDescriptor AsSortDescriptor(this SortDescription sortDescription)
        {
			if( String.IsNullOrEmpty( sortDescription.PropertyName ) )
				return null;

            return new SortDescriptor() { Member = sortDescription.PropertyName, SortDirection = sortDescription.Direction };
        }
    }
}

/*
 * Converts a WPF GroupDescription into this library's GroupDescriptor by copying the grouping
 * property name into Member. Only PropertyGroupDescription is accepted: any other kind throws
 * InvalidCastException at the cast, and a null argument throws when PropertyName is read.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace TORBELOR.Windows.Data
{
    internal static class GroupDescriptionExtensions
    {
        public static GroupDescriptor AsGroupDescriptor(this GroupDescription groupDescription)
        {
            var pgr = (PropertyGroupDescription)groupDescription;
            return new GroupDescriptor
            {
                Member = pgr.PropertyName
            };
        }
    }
}

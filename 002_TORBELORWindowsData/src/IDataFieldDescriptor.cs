/*
 * A field of a data control bound to a member of the items.
 */
using System;
using System.Windows.Data;

namespace TORBELOR.Windows.Data
{
    /// <summary>
    /// Describes a field bound to a data member.
    /// </summary>
    public interface IDataFieldDescriptor
    {
        /// <summary>
        /// Gets or sets the binding to the data member.
        /// </summary>
        Binding DataMemberBinding { get; set; }

        /// <summary>
        /// Gets the type of the items.
        /// </summary>
        Type ItemType { get; }

        /// <summary>
        /// Gets or sets the unique name of the field.
        /// </summary>
        string UniqueName { get; set; }

        /// <summary>
        /// Gets or sets the format of the displayed value.
        /// </summary>
        string DataFormatString { get; set; }

        /// <summary>
        /// Gets or sets the type of the data member.
        /// </summary>
        Type DataType { get; set; }
    }
}

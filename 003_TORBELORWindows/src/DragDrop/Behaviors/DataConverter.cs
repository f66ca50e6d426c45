using System;
using System.Linq;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// DataConverters are used by the DragDrop Behaviors to automate conversion between client data types and formats.
    /// </summary>
    public abstract class DataConverter
    {
        /// <summary>
        /// Implemented in a derived DataConverter to convert source data from a C# object to some other format and/or type in the given format.
        /// </summary>
        /// <param name="data">Source object.</param>
        /// <param name="format">Format for the given source.</param>
        /// <returns>The converted object in the target format and type.</returns>
        public abstract object ConvertTo(object data, string format);

        /// <summary>
        /// Implemented in a derived DataConverter to provide format conversion hints for the DragDrop Behaviors.
        /// </summary>
        /// <returns>
        /// A collection of format types that this DataConverter can support 
        /// converting data to. For example, a DataConverter may support converting various IList&lt;T&gt;
        /// instances to formats such as XML, text, HTML, etc.
        /// </returns>
        public abstract string[] GetConvertToFormats();

    #region PUBLIC
        /// <summary>
        /// Converts an object to the specified Type as long as it is one of the formats for which CanConvertTo returns true.
        /// </summary>
        /// <param name="data">The data object to convert.</param>
        /// <param name="type">The data object Type of the requested format.</param>
        /// <returns>The converted object.</returns>
        public object ConvertTo( object data, Type type )
        {
            ArgumentVerificationExtensions.TestNotNull(type, "type");
            return ConvertTo( data, type.FullName ) ?? ConvertTo( data, type.AssemblyQualifiedName );
        }

        /// <summary>
        /// Indicates whether the specified Type of data can be converted to one of the formats returned by GetConvertToFormats.
        /// </summary>
        /// <param name="format">The Type in question.</param>
        /// <returns> True when can convert, otherwise False. </returns>
        public bool CanConvertTo( Type format )
        {
            ArgumentVerificationExtensions.TestNotNull(format, "format");
            return CanConvertTo( format.FullName ) || CanConvertTo( format.AssemblyQualifiedName );
        }

        /// <summary>
        /// Indicates whether the data can be converted to the specified format.
        /// </summary>
        /// <param name="format">The format in question.</param>
        /// <returns>True when can convert, otherwise False. </returns>
        public virtual bool CanConvertTo(string format)
        {
            ArgumentVerificationExtensions.TestNotNull(format, "format");
            string[] supportedFormats = GetConvertToFormats();
            return supportedFormats != null && supportedFormats.Contains(format);
        }
    #endregion
    }
}

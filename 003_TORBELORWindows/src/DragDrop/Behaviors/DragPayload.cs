using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    /// <summary>
    /// Convenience factory class that decides the type of DragPayload to construct given 
    /// the current security context.
    /// </summary>
    internal static class DragPayload
    {
        public static IDragPayload GetDragPayload(DataConverter converter = null)
        {
            if (IsFullTrust)
            {
                return GetFullTrustPayload(converter);
            }
            return new PartialTrustPayload(converter);
        }

        private static IDragPayload GetFullTrustPayload(DataConverter converter)
        {
            return new FullTrustPayload(converter);
        }

        private static bool IsFullTrust
        {
            get { return DragDropManager.IsFullTrust; }
        }

        private class FullTrustPayload : PartialTrustPayload, IDataObject
        {
            public FullTrustPayload(DataConverter converter) : base(converter) { }
        }
        /// <summary>
        /// Implements an instance of IDataPayload that will work in either partial or full trust,
        /// encapsulating any data that will be dragged from one IDragDropBehavior-enabled control to another.
        /// </summary>
        private class PartialTrustPayload : IDragPayload
        {
            #region Construction
            private readonly Dictionary<string, object> dataStore = new Dictionary<string, object>();

            public PartialTrustPayload(DataConverter converter)
            {
                DataConverter = converter;
            }
            #endregion

            #region IDataPayload implementation
            /// <summary>
            /// Retrieves a data object associated with the specified format.
            /// </summary>
            /// <param name="format">A string representing the format of the data to get.</param>
            /// <param name="autoConvert">True to automatically convert the stored data to the requested
            /// format; otherwise, false.</param>
            /// <returns>The data in the requested format, or null if data in the requested format is not available. </returns>
            public object GetData(string format, bool autoConvert)
            {
                if (dataStore.ContainsKey(format))
                {
                    return dataStore[format];
                }
                if (autoConvert && DataConverter != null)
                {
                    return DataConverter.ConvertTo(this, format);
                }
                return null;
            }

            /// <summary>
            /// Retrieves a data object associated with the specified format.
            /// </summary>
            /// <param name="format">A System.Type value representing the type of the data to get.</param>
            /// <returns>The data in the specified format, or null if data in the requested format cannot be
            /// retrieved.</returns>
            public object GetData(Type format)
            {
                return GetData(format.AssemblyQualifiedName) ?? GetData(format.FullName);
            }

            /// <summary>
            /// Retrieves a data object associated with the specified format.
            /// </summary>
            /// <param name="format">A string representing the format of the data to get.</param>
            /// <returns>The data in the specified format, or null if data in the requested format cannot be
            /// retrieved.</returns>
            public object GetData(string format)
            {
                return GetData(format, true);
            }

            /// <summary>
            /// Returns a value that indicates whether data associated with the specified format
            /// exists or can be converted to the specified format.
            /// </summary>
            /// <param name="format">A string that represents the format to check.</param>
            /// <param name="autoConvert">true to determine whether data associated with the specified format
            /// exists or can be converted to the specified format; false to check only for data
            /// associated with the specified format.</param>
            /// <returns>true if data associated with the specified format exists or can be converted to
            /// the specified format; otherwise, false.</returns>
            public bool GetDataPresent(string format, bool autoConvert)
            {
                return dataStore.ContainsKey(format) || (autoConvert && DataConverter != null
                  && DataConverter.CanConvertTo(format));
            }

            /// <summary>
            /// Returns a value that indicates whether data associated with the
            /// specified format exists or can be converted to the specified format.
            /// </summary>
            /// <param name="format">A System.Type that represents the type to check.</param>
            /// <returns>true if data associated with the specified format exists or can be converted to
            /// the specified format; otherwise, false.</returns>
            public bool GetDataPresent(Type format)
            {
                return GetDataPresent(format.AssemblyQualifiedName) || GetDataPresent(format.FullName);
            }

            /// <summary>
            /// Returns a value that indicates whether data associated with the
            /// specified format exists or can be converted to the specified format.
            /// </summary>
            /// <param name="format">A string that represents the format to check.</param>
            /// <returns>true if data associated with the specified format exists or can be converted to
            /// the specified format; otherwise, false.</returns>
            public bool GetDataPresent(string format)
            {
                return GetDataPresent(format, true);
            }

            /// <summary>
            /// Returns a list of the current data formats.
            /// </summary>
            /// <param name="autoConvert">Whether the payload should return all known formats or just native formats. </param>
            /// <returns>
            /// An array populated with the current data formats.
            /// </returns>
            public string[] GetFormats(bool autoConvert)
            {
                string[] availableFormats = dataStore.Keys.ToArray();
                if (autoConvert && DataConverter != null)
                {
                    availableFormats = availableFormats.Union(DataConverter.GetConvertToFormats()).ToArray();
                }
                return availableFormats;
            }

            /// <summary>
            /// Returns a list of the current data formats.
            /// </summary>
            /// <returns>
            /// An array populated with the current data formats.
            /// </returns>
            public string[] GetFormats()
            {
                return GetFormats(true);
            }

            /// <summary>
            /// Stores the given object in this IDataObject and associates it with the given format.
            /// </summary>
            /// <param name="format">The format to associate with the data.</param>
            /// <param name="data">The data to store.</param>
            /// <param name="autoConvert">Whether this IDataPayload should also store this data in other 
            /// formats that suit the data type.</param>
            public void SetData(string format, object data, bool autoConvert)
            {
                dataStore[format] = data;
            }

            /// <summary>
            /// Stores the given object in this IDataObject and associates it with the given type.
            /// </summary>
            /// <param name="format">The type of the data to store.</param>
            /// <param name="data">The data to store.</param>
            public void SetData(Type format, object data)
            {
                SetData(format.FullName, data);
                SetData(format.AssemblyQualifiedName, data);
            }

            /// <summary>
            /// Stores the given object in this IDataObject.
            /// </summary>
            /// <param name="format">The format of the data to store.</param>
            /// <param name="data">The data to store.</param>
            public void SetData(string format, object data)
            {
                SetData(format, data, true);
            }

            /// <summary>
            /// Stores the given data in the IDataPayload and associates it with the 
            /// data's type as the format. 
            /// </summary>
            /// <param name="data">The data to store into the IDataPayload.</param>
            public void SetData(object data)
            {
                if (data != null)
                {
                    SetData(data.GetType(), data);
                }
            }

            public DataConverter DataConverter { get; private set; }
            #endregion
        }
    }
}

using System;
using System.Windows;

namespace TORBELOR.Windows.DragDrop.Behaviors
{
    public static class DataObjectHelper
    {
        #region PRIVATE
        private static bool IsFullTrust
        {
            get { return DragDropManager.IsFullTrust; }
        }
        #endregion

    #region IDataObject and IDataPayload Convenience Methods
        /// <summary>
        /// Takes either an IDataObject or IDragPayload and retrieves the formats for which
        /// the IDataObject has data.
        /// </summary>
        /// <param name="dataObject">The IDataObject or IDragPayload being queried.</param>
        /// <param name="autoConvert">Whether the IDataPayload should convert to other formats if the requested type isn't directly present.</param>
        /// <returns>A string array of formats for which the Payload has associated data.</returns>
        public static string[] GetFormats(object dataObject, bool autoConvert)
        {
            string[] result = null;
            if (IsFullTrust)
            {
                result = GetFormatsFullTrust(dataObject, autoConvert);
            }

            IDragPayload payload = dataObject as IDragPayload;
            if (payload != null && result == null)
            {
                result = payload.GetFormats(autoConvert);
            }

            return result;
        }

        /// <summary>
        /// Takes either an IDataObject or IDragPayload and retrieves the data for the given format.
        /// </summary>
        /// <param name="dataObject">The IDataObject or IDragPayload being queried.</param>
        /// <param name="format">The format of the desired data. </param>
        /// <param name="autoConvert">Whether to perform automatic conversion if necessary.</param>
        /// <returns>An opaque object that must be cast to your desired type by the calling code.</returns>
        public static object GetData(object dataObject, string format, bool autoConvert)
        {
            object result = null;
            if (IsFullTrust)
            {
                result = GetDataFullTrust(dataObject, format, autoConvert);
            }

            IDragPayload payload = dataObject as IDragPayload;
            if (payload != null && result == null)
            {
                result = payload.GetData(format, autoConvert);
            }

            return result;
        }

        /// <summary>
        /// Convenience method for GetData(string format, bool autoConvert) that converts the given Type to its associated FullName and AssemblyQualifiedName as the format strings.
        /// </summary>
        /// <param name="dataObject">The IDataObject or IDragPayload being queried.</param>
        /// <param name="format">The type converted to format string.</param>
        /// <param name="autoConvert">Whether to perform automatic conversion if necessary.</param>
        /// <returns>An opaque object that must be cast to your desired type by the calling code.</returns>
        public static object GetData(object dataObject, Type format, bool autoConvert)
        {
            return GetData(dataObject, format.FullName, autoConvert) ?? GetData(dataObject, format.AssemblyQualifiedName, autoConvert);
        }

        /// <summary>
        /// Takes either an IDataObject or IDragPayload and queries that object to determine 
        /// whether or not there is data of the specified format available.
        /// </summary>
        /// <param name="dataObject">The IDataObject or IDragPayload being queried.</param>
        /// <param name="format">The format for which to query.</param>
        /// <param name="autoConvert">Whether the IDataPayload should convert to other formats if the requested type isn't directly present.</param>
        /// <returns>True when data present of this format, otherwise False.</returns>
        public static bool GetDataPresent(object dataObject, string format, bool autoConvert)
        {
          bool result = false;
          if (IsFullTrust)
          {
            result = GetDataPresentFullTrust(dataObject, format, autoConvert);
          }
                  
            IDragPayload payload = dataObject as IDragPayload;
            if(payload != null && !result)
            {
                result = payload.GetDataPresent(format, autoConvert);
            }

            return result;
        }

        /// <summary>
        /// Convenience method for GetDataPresent(string format, bool autoConvert) that converts the given Type to its associated FullName and AssemblyQualifiedName as the format strings to try.
        /// </summary>
        /// <param name="dataObject">The IDataObject or IDragPayload type being queried.</param>
        /// <param name="format">The type converted to format string.</param>
        /// <param name="autoConvert">Whether to perform automatic conversion if necessary.</param>
        /// <returns>True when data present of this format, otherwise False.</returns>
        public static bool GetDataPresent(object dataObject, Type format, bool autoConvert)
        {
            return GetDataPresent(dataObject, format.FullName, autoConvert) || GetDataPresent(dataObject, format.AssemblyQualifiedName, autoConvert);
        }
    #endregion

    #region IDataObject Convenience Methods
        private static string[] GetFormatsFullTrust(object data, bool autoConvert)
        {
            IDataObject iData = data as IDataObject;
            if (iData != null)
            {
                return iData.GetFormats(autoConvert);
            }
            return null;
        }

        private static object GetDataFullTrust(object data, string format, bool autoConvert)
        {
            IDataObject iData = data as IDataObject;
            if (iData != null)
            {
                return iData.GetData(format, autoConvert);
            }
            return null;
        }

        private static bool GetDataPresentFullTrust(object data, string format, bool autoConvert)
        {
            IDataObject iData = data as IDataObject;
            return iData != null && iData.GetDataPresent(format, autoConvert);
        }
    #endregion
    }
}

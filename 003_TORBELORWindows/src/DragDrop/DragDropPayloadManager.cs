namespace TORBELOR.Windows.DragDrop
{
    using System;
    using System.Windows;
    using TORBELOR.Windows.DragDrop.Behaviors;

    /// <summary>
    /// Represents a class that helps keep different payload formats consistant.
    /// </summary>
    public static class DragDropPayloadManager
    {
        /// <summary>
        /// Gets data from an object that has a payload.
        /// </summary>
        /// <param name="draggedObject">
        /// The object that has the payload.
        /// </param>
        /// <param name="format">
        /// The format of the data.
        /// </param>
        /// <param name="autoConvert">
        /// Determines whether the data should be automatically converted to any format that can be derived from the data.
        /// </param>
        /// <returns>
        /// The data of the object.
        /// </returns>
        public static object GetDataFromObject(object draggedObject, string format, bool autoConvert)
        {
            if (draggedObject != null)
            {
                if (draggedObject is IDragPayload)
                {
                    return (draggedObject as IDragPayload).GetData(format, autoConvert);
                }
#if !(WPF35 || WPF40)
                else if (draggedObject is IDataObject)
                {
                    return (draggedObject as IDataObject).GetData(format, autoConvert);
                }
#endif
                else if (draggedObject.GetType().ToString() == format)
                {
                    return draggedObject;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets data from an object that has a payload.
        /// </summary>
        /// <param name="draggedObject">
        /// The object that has the payload.
        /// </param>
        /// <param name="format">
        /// The format of the data.
        /// </param>
        /// <returns>
        /// The data of the object.
        /// </returns>
        public static object GetDataFromObject(object draggedObject, string format)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetData(format);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetData(format);
            }
#endif
            else if (draggedObject != null && draggedObject.GetType().ToString() == format)
            {
                return draggedObject;
            }

            return null;
        }

        /// <summary>
        /// Gets data from an object that has a payload.
        /// </summary>
        /// <param name="draggedObject">
        /// The object that has the payload.
        /// </param>
        /// <param name="format">
        /// The format of the data.
        /// </param>
        /// <returns>
        /// The data of the object as the given type.
        /// </returns>
        public static object GetDataFromObject(object draggedObject, Type format)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetData(format);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetData(format);
            }
#endif
            else if (draggedObject != null && draggedObject.GetType() == format)
            {
                return draggedObject;
            }

            return null;
        }

        /// <summary>
        /// Determines whether an object can provide a payload in the given format.
        /// </summary>
        /// <param name="draggedObject">
        /// The object to find an answer for.
        /// </param>
        /// <param name="format">
        /// The format to find.
        /// </param>
        /// <param name="autoConvert">
        /// Determines whether the data should be automatically converted to any format that can be derived from the data.
        /// </param>
        /// <returns>
        /// A value that represents whether an object can provide a payload in the given format.
        /// </returns>
        public static bool GetDataPresent(object draggedObject, string format, bool autoConvert)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetDataPresent(format, autoConvert);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetDataPresent(format, autoConvert);
            }
#endif

            return false;
        }

        /// <summary>
        /// Determines whether an object can provide a payload in the given format.
        /// </summary>
        /// <param name="draggedObject">
        /// The object to find an answer for.
        /// </param>
        /// <param name="format">
        /// The format to find.
        /// </param>
        /// <returns>
        /// A value that represents whether an object can provide a payload in the given format.
        /// </returns>
        public static bool GetDataPresent(object draggedObject, string format)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetDataPresent(format);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetDataPresent(format);
            }
#endif

            return false;
        }

        /// <summary>
        /// Determines whether an object can provide a payload as the given type.
        /// </summary>
        /// <param name="draggedObject">
        /// The object to find an answer for.
        /// </param>
        /// <param name="format">
        /// The format to find.
        /// </param>
        /// <returns>
        /// A value that represents whether an object can provide a payload in the given format.
        /// </returns>
        public static bool GetDataPresent(object draggedObject, Type format)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetDataPresent(format);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetDataPresent(format);
            }
#endif

            return false;
        }

        /// <summary>
        /// Gets the formats available in the payload.
        /// </summary>
        /// <param name="draggedObject">
        /// The object to find an answer for.
        /// </param>
        /// <param name="autoConvert">
        /// Determines whether the data should be automatically converted to any format that can be derived from the data.
        /// </param>
        /// <returns>
        /// The formats available in the payload.
        /// </returns>
        public static string[] GetFormats(object draggedObject, bool autoConvert)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetFormats(autoConvert);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetFormats(autoConvert);
            }
#endif

            return new string[0];
        }

        /// <summary>
        /// Gets the formats available in the payload.
        /// </summary>
        /// <param name="draggedObject">
        /// The object to find an answer for.
        /// </param>
        /// <returns>
        /// The formats available in the payload.
        /// </returns>
        public static string[] GetFormats(object draggedObject)
        {
            if (draggedObject is IDragPayload)
            {
                return (draggedObject as IDragPayload).GetFormats();
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                return (draggedObject as IDataObject).GetFormats();
            }
#endif

            return new string[0];
        }

        /// <summary>
        /// Sets data in the payload.
        /// </summary>
        /// <param name="draggedObject">
        /// The object to modify.
        /// </param>
        /// <param name="format">
        /// The format of the data to set.
        /// </param>
        /// <param name="value">
        /// The actual data.
        /// </param>
        public static void SetData(object draggedObject, string format, object value)
        {
            if (draggedObject is IDragPayload)
            {
                (draggedObject as IDragPayload).SetData(format, value);
            }
#if !(WPF35 || WPF40)
            else if (draggedObject is IDataObject)
            {
                (draggedObject as IDataObject).SetData(format, value);
            }
#endif
        }

        /// <summary>
        /// Generates a payload using the given converter as the converter.
        /// </summary>
        /// <param name="converter">
        /// The converter to use.
        /// </param>
        /// <returns>
        /// A dragPayload.
        /// </returns>
        public static IDragPayload GeneratePayload(DataConverter converter)
        {
            return DragPayload.GetDragPayload(converter);
        }
    }
}

/*
 * Wraps one object so it can pass through WPF drag-and-drop calls that require an IDataObject.
 * Every getter returns that same reference whatever format is asked for, every setter replaces it,
 * and every presence check answers true.
 */
using System;
using System.Windows;

namespace TORBELOR.Windows.Controls.DragDrop
{
    /// <summary>
    /// <see cref="IDataObject"/> pass-thru for <see cref="DataTransferControl"/>'s drag and drop
    /// operations.  The <see cref="IDataObject"/> interface is a Windows COM interface, and
    /// <see cref="DataTransferControl"/>'s drag and drop system is not at all concerned with the
    /// data format issues that it addresses (dragged data is passed by reference in all cases).
    /// Therefore, this class serves as a quasi-implementation of the interface to satisfy the
    /// drag/drop validity checks.
    /// </summary>
    internal class DummyDataObject : IDataObject
    {
        public DummyDataObject(object data)
        {
            Data = data;
        }

        /// <summary>
        /// This single slot backs all getters and setters, and the format arguments are ignored, so
        /// the last SetData call wins whatever its format.
        /// </summary>
        private object Data { get; set; }
        public object GetData(string format, bool autoConvert)
        {
            return Data;
        }

        public object GetData(Type format)
        {
            return Data;
        }

        public object GetData(string format)
        {
            return Data;
        }

        /// <summary>
        /// Answers true for any format, even when the stored value is null, so a drop target that
        /// checks for data always goes on to call GetData.
        /// </summary>
        public bool GetDataPresent(string format, bool autoConvert)
        {
            return true;
        }

        public bool GetDataPresent(Type format)
        {
            return true;
        }

        public bool GetDataPresent(string format)
        {
            return true;
        }

        /// <summary>
        /// Returns an empty array rather than null, so callers that list formats see none while the
        /// presence checks still succeed.
        /// </summary>
        public string[] GetFormats(bool autoConvert)
        {
            return new string[0];
        }

        public string[] GetFormats()
        {
            return new string[0];
        }

        public void SetData(string format, object data, bool autoConvert)
        {
            Data = data;
        }

        public void SetData(Type format, object data)
        {
            Data = data;
        }

        public void SetData(string format, object data)
        {
            Data = data;
        }

        public void SetData(object data)
        {
            Data = data;
        }
    }
}

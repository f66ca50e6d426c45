namespace TORBELOR.Windows.DragDrop
{
    using System;

    /// <summary>
    /// Dragged data stored under formats, with the members of the platform's IDataObject, so a
    /// payload also works where that interface cannot be used.
    /// </summary>
    public interface IDragPayload
    {
        object GetData(string format, bool autoConvert);

        object GetData(Type format);

        object GetData(string format);

        bool GetDataPresent(string format, bool autoConvert);

        bool GetDataPresent(Type format);

        bool GetDataPresent(string format);

        string[] GetFormats(bool autoConvert);

        string[] GetFormats();

        void SetData(string format, object data, bool autoConvert);

        void SetData(Type format, object data);

        void SetData(string format, object data);

        void SetData(object data);
    }
}

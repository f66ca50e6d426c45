/*
 * Carries one received message to ReceiveData handlers: the parsed SocketData with its decoded
 * text and, on the client's raw-text path, the exact bytes that were received.
 */
using System;

namespace WinSocketHelper
{
    public class ReceiveDataEventArgs : EventArgs
    {
        private SocketData _data;

        private byte[] _bytedata;

        public ReceiveDataEventArgs(SocketData data)
        {
            this._data = data;
        }

        public SocketData ReceiveData
        {
            get { return _data; }
        }

        public string Message
        {
            get { return _data.Message; }
        }

        public byte[] BytesMessage
        {
            get { return _bytedata; }
            set { _bytedata = value; }
        }

    }
}

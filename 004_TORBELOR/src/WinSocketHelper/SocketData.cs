/*
 * Copies the meaningful part of a received SocketMessage into a byte array of the right size and
 * decodes it as UTF-8 text. The declared Length is clamped to what the payload actually holds.
 */
using System;
using System.Text;

namespace WinSocketHelper
{
    public class SocketData
    {
        private string _Message;

        public SocketData(SocketMessage _data)
        {
            int length = _data.Length;
            // A negative or missing length becomes zero, and a length larger than the payload is
            // cut to the payload size. For example, Length 9000 with a 5000-byte Data array copies
            // 5000 bytes.
            if (length < 0 || _data.Data == null)
            {
                length = 0;
            }
            else if (length > _data.Data.Length)
            {
                length = _data.Data.Length;
            }
            byte[] latestdata = new byte[length];
            for (int i = 0; i < length; i++)
            {
                latestdata[i] = _data.Data[i];
            }
            this.CommandType = _data.CommandType;
            this.Data = latestdata;
            this.Command = _data.Command;
            this.Length = length;
            // Both branches decode the same bytes. Only commands other than SendMessage swallow a
            // decoding exception, which leaves Message null.
            if (_data.Command == SocketCommand.SendMessage)
            {
                _Message = Encoding.UTF8.GetString(this.Data);
            }
            else
            {
                try
                {
                    _Message = Encoding.UTF8.GetString(this.Data);
                }
                catch (Exception)
                {

                }

            }
        }

        public SocketCommand Command
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public CommandType CommandType
        {
            get;
            set;
        }

        public string Message
        {
            get { return _Message; }
        }
    }
}

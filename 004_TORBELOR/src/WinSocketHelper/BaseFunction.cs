/*
 * Converts between structures and raw bytes through unmanaged memory, builds SocketMessage values
 * with a fixed 5000-byte payload, and writes errors to the Windows event log. WSClient and
 * WSServer use these helpers to turn bytes on the wire into SocketMessage values and back, so
 * sender and receiver must agree on Marshal.SizeOf(SocketMessage).
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace WinSocketHelper
{
    public static class BaseFunction
    {

        /// <summary>
        /// GetBytes
        /// </summary>
        /// <param name="structObj"></param>
        /// <returns></returns>
        public static byte[] StructToBytes(object structObj)
        {
            // The byte count is the marshaled size of the value, not its managed size, so the
            // array matches the layout that BytesToStruct expects on the receiving side.
            int size = Marshal.SizeOf(structObj);
            byte[] bytes = new byte[size];
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(structObj, structPtr, false);
            Marshal.Copy(structPtr, bytes, 0, size);
            Marshal.FreeHGlobal(structPtr);
            return bytes;
        }

        /// <summary>
        /// 获取结构体
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static object BytesToStruct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            // A buffer shorter than the structure yields null instead of a partly filled
            // structure.
            if (size > bytes.Length)
            {
                return null;
            }
            IntPtr structPtr = Marshal.AllocHGlobal(size);
            //将byte数组拷贝到分配好的非托管内存中
            Marshal.Copy(bytes, 0, structPtr, size);
            //将放置在非托管存储中的数据封送到新分配的指定类型object structObj的托管对象中。
            object obj = Marshal.PtrToStructure(structPtr, type);
            //释放由Marshal.AllocHGlobal分配的非托管内存。
            Marshal.FreeHGlobal(structPtr);
            return obj;
        }

        public static SocketMessage CreateSocketMessage(SocketCommand command, CommandType cmdType, byte[] bytes)
        {
            SocketMessage msg;
            msg = new SocketMessage();
            msg.Command = command;
            msg.CommandType = cmdType;
            // The payload is always 5000 bytes and padded with zeros. Longer input is truncated,
            // but Length keeps the full input length: 6000 input bytes give a 5000-byte Data array
            // and Length 6000, which SocketData later clamps to 5000.
            byte[] newBytes = new byte[5000];
            for (int i = 0; i < bytes.Length && i < 5000; i++)
            {
                newBytes[i] = bytes[i];
            }
            msg.Data = newBytes;
            msg.Length = bytes.Length;
            return msg;
        }

        public static SocketMessage CreateSocketMessage(SocketCommand command, CommandType cmdType, string str)
        {
            // Works like the byte overload after encoding the text as UTF-8, so Length counts
            // bytes, not characters.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            SocketMessage msg;
            msg = new SocketMessage();
            msg.Command = command;
            msg.CommandType = cmdType;
            byte[] newBytes = new byte[5000];
            for (int i = 0; i < bytes.Length && i < 5000; i++)
            {
                newBytes[i] = bytes[i];
            }
            msg.Data = newBytes;
            msg.Length = bytes.Length;
            return msg;
        }

        public static void LogEvent(string message)
        {
            // The event source is registered under the Application log on first use, and every
            // entry is written as an Error.
            if (!System.Diagnostics.EventLog.SourceExists("WinSocketHelper"))
                System.Diagnostics.EventLog.CreateEventSource("WinSocketHelper", "Application");
            System.Diagnostics.EventLog.WriteEntry("WinSocketHelper", message, System.Diagnostics.EventLogEntryType.Error);
        }
    }
}

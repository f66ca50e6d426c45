/*
 * One connected client as the server and client keep it: its stream and the buffers the reads
 * and writes go through. The read buffer holds one whole marshaled SocketMessage, so each read
 * can be parsed by BaseFunction.BytesToStruct.
 */
using System.Net.Sockets;
using System.Runtime.InteropServices;

namespace WinSocketHelper
{
    public class ReadWriteObject
    {
        public NetworkStream netStream;
        public byte[] readBytes;
        public byte[] writeBytes;
        public int bufferSize = Marshal.SizeOf(typeof(SocketMessage));

        public ReadWriteObject(TcpClient client)
        {
            netStream = client.GetStream();
            readBytes = new byte[bufferSize];
        }

        public void InitReadArray()
        {
            readBytes = new byte[bufferSize];
        }
    }
}

/*
 * Connects to one server over TCP and reads from it on a dedicated background thread, raising
 * ReceiveData once for each Read call, or once for each complete message when IsTORBELOR is true.
 * With IsTORBELOR true, each complete message is parsed as a marshaled SocketMessage; otherwise
 * the bytes are wrapped as a UTF-8 SendMessage and also passed on raw.
 * Start must succeed before any send, because it creates the stream that every other method uses.
 * Failures set LastErrMessage and make Connected false instead of throwing.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace WinSocketHelper
{
    public class WSClient
    {
        
       public Thread thread;
        public event ReceiveDataEventHandler ReceiveData;        

        public string LastErrMessage
        {
            get;
            set;
        }

        private TcpClient tcpClient;

        private bool isConnect;

        private ReadWriteObject StockReadObject;

        private string m_tcpIPAddress;
        private int m_tcpListeningPort;

        private NetworkStream netStream;

        public WSClient(string IP, int Port) : this(IP, Port, true)
        {

        }

        /// <summary>
        /// Chooses how received bytes are interpreted; the two-argument constructor sets it to
        /// true.
        /// </summary>
        private bool IsTORBELOR = true;
        public WSClient(string IP, int Port, bool isTORBELOR)
        {
            this.IsTORBELOR = isTORBELOR;
            m_tcpIPAddress = IP;
            m_tcpListeningPort = Port;
            this.LastErrMessage = "";
        }
        public bool Connected
        {
            get { return isConnect; }
        }

        public  bool Start()
        {
            try
            {
                // The TcpClient constructor connects synchronously, so Start blocks until the
                // connection is made or fails.
                tcpClient = new TcpClient(m_tcpIPAddress, m_tcpListeningPort);
                netStream = tcpClient.GetStream();
                StockReadObject = new ReadWriteObject(tcpClient);               
                thread = new Thread(new ThreadStart(receiveData));
                thread.Start();
                // isConnect is set only after the receive thread has started; an exception on the
                // way leaves it false.
                isConnect = true;
                return isConnect;
            }
            catch (Exception ex)
            {
                LastErrMessage = ex.Message;
                isConnect = false;
                return isConnect;
            }          
            
        }

       

        private void receiveData()
        {            
            try
            {
                while (true)
                {
                    // Each Read returns whatever has arrived, up to bufferSize, so without
                    // IsTORBELOR one event may cover part of a message or several messages; with
                    // IsTORBELOR, reading continues until one whole message is buffered. A result
                    // of zero bytes means the server closed the connection.
                    int readSize = IsTORBELOR ? Math.Min(Marshal.SizeOf(typeof(SocketMessage)), StockReadObject.bufferSize) : StockReadObject.bufferSize;
                    int intReceiveCount = netStream.Read(StockReadObject.readBytes, 0, readSize);
                    if (intReceiveCount == 0) {
                        isConnect = false;
                        break;
                    }
                    while (IsTORBELOR && intReceiveCount < readSize)
                    {
                        int intMore = netStream.Read(StockReadObject.readBytes, intReceiveCount, readSize - intReceiveCount);
                        if (intMore == 0)
                        {
                            isConnect = false;
                            return;
                        }
                        intReceiveCount += intMore;
                    }
                    if (ReceiveData != null)
                    {
                        if (IsTORBELOR)
                        {
                            // The structure is read from the start of the shared buffer, once a
                            // whole message has been received.
                            SocketMessage s = (SocketMessage)BaseFunction.BytesToStruct(StockReadObject.readBytes, typeof(SocketMessage));
                            ReceiveDataEventArgs e = new ReceiveDataEventArgs(new SocketData(s));
                            // Handlers receive the ReadWriteObject as sender and run on this
                            // receive thread, not the UI thread.
                            ReceiveData(StockReadObject, e);
                        }
                        else
                        {
                            // A fresh copy is taken because the next Read overwrites the shared
                            // read buffer.
                            byte[] bytesRec = new byte[intReceiveCount];
                            Array.Copy(StockReadObject.readBytes, bytesRec, intReceiveCount);
                            SocketMessage s = new SocketMessage();
                            s.Length = intReceiveCount;
                            s.CommandType = CommandType.StartAndEnd;
                            s.Command = SocketCommand.SendMessage;
                            s.Data = bytesRec;
                            ReceiveDataEventArgs e = new ReceiveDataEventArgs(new SocketData(s));
                            e.BytesMessage = bytesRec;
                            ReceiveData(StockReadObject, e);
                        }
                    }
                }
               

            }
            catch (Exception ex)
            {
                // Any read error ends the loop and the thread, after which Connected reports
                // false.
                LastErrMessage = ex.Message;
                isConnect = false;
            }
        }

        private bool SendString(SocketMessage str)
        {
            try
            {

                // Sends the full marshaled size of the structure, including the unused payload
                // bytes.
                byte[] byteMessage = BaseFunction.StructToBytes(str);

                netStream.Write(byteMessage, 0, byteMessage.Length);
                netStream.Flush();

                return true;
            }
            catch (Exception ex)
            {
                isConnect = false;
                LastErrMessage = ex.Message;
                
                return false;
            }
        }


        public  bool SendData(SocketMessage data)
        {            
            return SendString(data);
        }

       
        public bool SendData(string strMsg, Encoding TextEncoding)
        {           
            return SendString(strMsg, TextEncoding);
        }

        public bool SendData(string strMsg)
        {
            // Encoding.Default is the system ANSI code page, not UTF-8, so the receiver must
            // decode with the same code page.
            return SendString(strMsg, Encoding.Default);
        }

        private bool SendString(string str, Encoding TextEncoding)
        {
            try
            {
                byte[] byteMessage = TextEncoding.GetBytes(str);

                netStream.Write(byteMessage, 0, byteMessage.Length);
                netStream.Flush();

                return true;
            }
            catch (Exception ex)
            {
                isConnect = false;
                LastErrMessage = ex.Message;

                return false;
            }
        }
        public void Close()
        {
            try
            {
                // The receive thread is stopped before the stream and the client are closed.
                thread.Abort();
                netStream.Close();
                tcpClient.Close();
                isConnect = false;
            }
            catch (Exception ex)
            {
                LastErrMessage = ex.Message;
                isConnect = false;
            }
            
        }
    }
}

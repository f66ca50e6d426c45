/*
 * Listens on a port and serves many clients, each kept as a ReadWriteObject in clientList. A
 * background thread loops on BeginAcceptTcpClient and waits on allDone until each accept callback
 * fires. Every accepted client gets a chain of BeginRead calls, where each callback parses the
 * buffer as a SocketMessage, raises ReceiveData and starts the next read. Stop sets isExit, stops
 * the listener, closes all client streams and releases the waiting loop. Errors are written to the
 * event log and kept in LastErrMessage.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WinSocketHelper
{       
    public class WSServer
    {
        //服务器Ip
        private string wIP;
        private int wPort;

        private bool isExit;

        public event ReceiveDataEventHandler ReceiveData;

        public string LastErrMessage
        {
            get;
            set;
        }

        public bool IsStart
        {
            get;
            set;
        }

        public WSServer(string IP, int Port)
        {
            wIP = IP;
            wPort = Port;
            this.LastErrMessage = "";
        }

        /// <summary>
        /// Holds every accepted client until it disconnects or Stop; entries are added from the accept
        /// callbacks.
        /// </summary>
        private ArrayList clientList = new ArrayList();

        public bool Start()
        {
            try
            {
                // IsStart becomes true just before the thread starts, before the listener is bound;
                // a later bind failure sets it back to false.
                isExit = false;
                Thread acceptThread = new Thread(new ThreadStart(AcceptConnect));
                this.IsStart = true;
                acceptThread.Start();
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        /// <summary>
        /// Created unsignaled, it gates the accept loop so that only one BeginAcceptTcpClient is
        /// pending at a time.
        /// </summary>
        private ManualResetEvent allDone = new ManualResetEvent(false);
        private TcpListener listener;
        public void Stop()
        {
            isExit = true;
            listener.Stop();
            lock (clientList)
            {
                for (int i = 0; i < clientList.Count; i++)
                {
                    ((ReadWriteObject)clientList[i]).netStream.Close();
                }
                clientList.Clear();
            }
            // Signals allDone so the accept loop wakes, sees isExit and leaves.
            allDone.Set();
        }
        private void AcceptConnect()
        {
            try
            {
                //检测IP的合法性
                IPAddress ip = IPAddress.Parse(wIP);

                //实例化套间字
                listener = new TcpListener(System.Net.IPAddress.Any, wPort);
                // The listener binds to all interfaces on wPort. wIP is only parsed, so an invalid
                // address ends the thread through the outer catch.
                listener.Start();

                while (!isExit)
                {
                    try
                    {
                        // allDone is reset before each BeginAcceptTcpClient so that WaitOne blocks
                        // until this accept's callback sets it.
                        allDone.Reset();
                        AsyncCallback callback = new AsyncCallback(AcceptTcpClientCallback);
                        listener.BeginAcceptTcpClient(callback, listener);
                        allDone.WaitOne();
                    }
                    catch (Exception e)
                    {
                        BaseFunction.LogEvent(e.Message);
                        LastErrMessage = e.Message;
                        break;
                    }
                }

            }
            catch (Exception e)
            {
                BaseFunction.LogEvent(e.Message);
                this.IsStart = false;
                this.LastErrMessage = e.Message;
            }
        }

        private void AcceptTcpClientCallback(IAsyncResult ar)
        {
            try
            {
                if (isExit) return;
                // allDone is set before EndAcceptTcpClient, so the loop can post the next accept
                // while this client is being set up.
                allDone.Set();
                ReadWriteObject readWriteObject = new ReadWriteObject(((TcpListener)ar.AsyncState).EndAcceptTcpClient(ar));
                lock (clientList)
                {
                    if (isExit)
                    {
                        readWriteObject.netStream.Close();
                        return;
                    }
                    clientList.Add(readWriteObject);
                }
                // The asynchronous read fills readBytes, and ReadCallback receives the same
                // ReadWriteObject as its state.
                readWriteObject.netStream.BeginRead(readWriteObject.readBytes, 0, readWriteObject.readBytes.Length, new AsyncCallback(ReadCallback), readWriteObject);
            }
            catch (Exception ex)
            {
                BaseFunction.LogEvent(ex.Message);
                LastErrMessage = ex.Message;
            }

        }

        private void ReadCallback(IAsyncResult ar)
        {
            try
            {
                if (isExit) return;
                ReadWriteObject readWriteObject = (ReadWriteObject)ar.AsyncState;
                int readCount = readWriteObject.netStream.EndRead(ar);
                // A message may arrive in several pieces, so the rest is read before the buffer is
                // parsed; the connection closing on the way counts as a zero-byte read.
                while (readCount > 0 && readCount < readWriteObject.readBytes.Length)
                {
                    int intMore = readWriteObject.netStream.Read(readWriteObject.readBytes, readCount, readWriteObject.readBytes.Length - readCount);
                    readCount = intMore == 0 ? 0 : readCount + intMore;
                }
                // A zero-byte read means the client closed the connection. Its stream is closed
                // and it is removed from clientList, ending that client's read chain.
                if (readCount == 0)
                {
                    readWriteObject.netStream.Close();
                    lock (clientList)
                    {
                        clientList.Remove(readWriteObject);
                    }
                    return;
                }
                // The whole buffer, now holding one complete message, is parsed as one SocketMessage.
                SocketMessage msg = (SocketMessage)BaseFunction.BytesToStruct(readWriteObject.readBytes, typeof(SocketMessage));
                if (ReceiveData != null)
                {
                    ReceiveDataEventArgs e = new ReceiveDataEventArgs(new SocketData(msg));
                    // Handlers get the client's ReadWriteObject as sender, which they can pass to
                    // the public SendString to reply. They run on the callback thread, not the UI
                    // thread.
                    ReceiveData(readWriteObject, e);
                }

                if (!isExit)
                {
                    // The next read starts only while the server is running, which keeps exactly
                    // one read pending per client.
                    readWriteObject.InitReadArray();
                    readWriteObject.netStream.BeginRead(readWriteObject.readBytes, 0, readWriteObject.readBytes.Length, new AsyncCallback(ReadCallback), readWriteObject);
                }

            }
            catch (Exception ex)
            {
                BaseFunction.LogEvent(ex.Message);
                LastErrMessage = ex.Message;
            }
        }

        private void SendString(ReadWriteObject readWriteObject, string str)
        {
            try
            {
                // Text replies are wrapped as a SendMessage/StartAndEnd SocketMessage with the
                // 5000-byte payload that CreateSocketMessage builds.
                SocketMessage sm = BaseFunction.CreateSocketMessage(SocketCommand.SendMessage, CommandType.StartAndEnd, str);

                readWriteObject.writeBytes = BaseFunction.StructToBytes(sm);
                readWriteObject.netStream.BeginWrite(readWriteObject.writeBytes, 0, readWriteObject.writeBytes.Length, new AsyncCallback(SendCallback), readWriteObject);
                readWriteObject.netStream.Flush();
            }
            catch (Exception ex)
            {
                BaseFunction.LogEvent(ex.Message);
                LastErrMessage = ex.Message;
            }
        }

        public void SendString(ReadWriteObject readWriteObject, SocketMessage data)
        {
            try
            {
                readWriteObject.writeBytes = BaseFunction.StructToBytes(data);
                readWriteObject.netStream.BeginWrite(readWriteObject.writeBytes, 0, readWriteObject.writeBytes.Length, new AsyncCallback(SendCallback), readWriteObject);
                readWriteObject.netStream.Flush();
            }
            catch (Exception ex)
            {
                BaseFunction.LogEvent(ex.Message);
                LastErrMessage = ex.Message;
            }
        }

        private void SendCallback(IAsyncResult ar)
        {
            ReadWriteObject readWriteObject = (ReadWriteObject)ar.AsyncState;
            try
            {

                // EndWrite completes the write and raises any send error, which is logged here.
                readWriteObject.netStream.EndWrite(ar);
            }
            catch (Exception ex)
            {
                BaseFunction.LogEvent(ex.Message);
                LastErrMessage = ex.Message;
            }
        }
    }
}

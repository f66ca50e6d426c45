/*
 * Runs a real loopback exchange between the socket server and client. The client sends framed
 * messages. The server handler records each decoded message and answers with an "ok:" prefix, and
 * the client handler collects the replies. BlockingCollections pass data from the socket callbacks
 * to the test thread, and each wait gives up after five seconds. The test also writes a frame in
 * two parts to each side through a raw TCP peer to show that it is reassembled into one message,
 * and it checks that a 100-byte buffer decodes to null.
 */
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WinSocketHelper;
using Xunit;

namespace TORBELOR.Tests.WinSocketHelper
{
    public class MessagingTests
    {
        /// <summary>
        /// Binding to port 0 makes the operating system choose an unused port; the listener is
        /// stopped so the server can bind that port.
        /// </summary>
        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void ServerReceivesClientMessagesAndClientGetsReplies()
        {
            int port = FreePort();
            var server = new WSServer("127.0.0.1", port);
            var seen = new BlockingCollection<SocketData>();
            server.ReceiveData += (sender, e) =>
            {
                seen.Add(e.ReceiveData);
                // The sender is the connection the message came in on, so the reply goes back to
                // that same client.
                server.SendString((ReadWriteObject)sender,
                    BaseFunction.CreateSocketMessage(SocketCommand.SendMessage, CommandType.StartAndEnd, "ok:" + e.Message));
            };
            var replies = new BlockingCollection<string>();
            var client = new WSClient("127.0.0.1", port);
            client.ReceiveData += (sender, e) => replies.Add(e.Message);
            Assert.True(server.Start());
            try
            {
                // Retries the connection up to 50 times, 100 ms apart (about five seconds), and
                // stops at the first success.
                for (int i = 0; i < 50 && !client.Start(); i++) Thread.Sleep(100);
                Assert.True(client.Connected, client.LastErrMessage);

                // A LoginIn frame of type Start must arrive with its command, type and text
                // unchanged.
                Assert.True(client.SendData(BaseFunction.CreateSocketMessage(SocketCommand.LoginIn, CommandType.Start, "user-1")));
                Assert.True(seen.TryTake(out SocketData first, 5000));
                Assert.Equal(SocketCommand.LoginIn, first.Command);
                Assert.Equal(CommandType.Start, first.CommandType);
                Assert.Equal("user-1", first.Message);
                Assert.True(replies.TryTake(out string reply, 5000));
                Assert.Equal("ok:user-1", reply);

                // Non-ASCII text must survive encoding in both directions, including the server's
                // echo.
                Assert.True(client.SendData(BaseFunction.CreateSocketMessage(SocketCommand.SendMessage, CommandType.StartAndEnd, "工作中心 A")));
                Assert.True(seen.TryTake(out SocketData second, 5000));
                Assert.Equal(SocketCommand.SendMessage, second.Command);
                Assert.Equal("工作中心 A", second.Message);
                Assert.True(replies.TryTake(out reply, 5000));
                Assert.Equal("ok:工作中心 A", reply);

                // A message that reaches the server in two pieces is still one whole message.
                using (var peer = new TcpClient("127.0.0.1", port))
                {
                    // The frame is written as its first 12 bytes, then a 200 ms pause, then the
                    // rest, so the receiver is likely to get two separate reads.
                    byte[] bytes = BaseFunction.StructToBytes(BaseFunction.CreateSocketMessage(SocketCommand.SendMessage, CommandType.StartAndEnd, "split request"));
                    peer.GetStream().Write(bytes, 0, 12);
                    Thread.Sleep(200);
                    peer.GetStream().Write(bytes, 12, bytes.Length - 12);
                    Assert.True(seen.TryTake(out SocketData third, 5000));
                    Assert.Equal("split request", third.Message);
                }

                // A reply that reaches the client in two pieces is still one whole message.
                var raw = new TcpListener(IPAddress.Loopback, 0);
                // A plain listener stands in for the server so the test controls exactly how the
                // reply bytes are written.
                raw.Start();
                var splitClient = new WSClient("127.0.0.1", ((IPEndPoint)raw.LocalEndpoint).Port);
                var splitReplies = new BlockingCollection<string>();
                splitClient.ReceiveData += (sender, e) => splitReplies.Add(e.Message);
                try
                {
                    Assert.True(splitClient.Start(), splitClient.LastErrMessage);
                    // The client's connection is already queued, so the accept returns at once.
                    using (TcpClient peer = raw.AcceptTcpClient())
                    {
                        byte[] bytes = BaseFunction.StructToBytes(BaseFunction.CreateSocketMessage(SocketCommand.SendMessage, CommandType.StartAndEnd, "split reply"));
                        peer.GetStream().Write(bytes, 0, 12);
                        Thread.Sleep(200);
                        peer.GetStream().Write(bytes, 12, bytes.Length - 12);
                        Assert.True(splitReplies.TryTake(out reply, 5000));
                        Assert.Equal("split reply", reply);
                    }
                }
                finally
                {
                    // Runs even when an assertion fails, so the extra client and listener do not
                    // outlive the test; the outer finally does the same for the main pair.
                    splitClient.Close();
                    raw.Stop();
                }
            }
            finally
            {
                client.Close();
                server.Stop();
            }
        }

        [Fact]
        public void ShortBufferGivesNoMessage()
        {
            // A zero-filled 100-byte buffer yields null rather than a SocketMessage.
            Assert.Null(BaseFunction.BytesToStruct(new byte[100], typeof(SocketMessage)));
        }
    }
}

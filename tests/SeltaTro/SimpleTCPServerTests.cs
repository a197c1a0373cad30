using System.Collections.Generic;
using System.Net.Sockets;
using SeltaTro.Components;
using Xunit;

namespace Tests.SeltaTro
{
    public class SimpleTCPServerTests
    {
        [Fact]
        public void SendReachesEveryConnectedClient()
        {
            var server = new SimpleTCPServer { Port = 18401 };
            var clients = new List<TcpClient>();
            Assert.True(server.Start());
            try
            {
                // The server starts listening from its own thread, which may not have started yet.
                while (clients.Count < 2)
                {
                    TcpClient client = null;
                    Assert.True(TcpDevice.WaitFor(() =>
                    {
                        try { client = new TcpClient("127.0.0.1", 18401); } catch (SocketException) { }
                        return client != null;
                    }));
                    clients.Add(client);
                }
                // Clients are accepted one per 500 ms poll: send until both have bytes.
                Assert.True(TcpDevice.WaitFor(() => { server.Send("W"); return clients.TrueForAll(c => c.Available > 0); }));
                foreach (TcpClient client in clients)
                {
                    client.ReceiveTimeout = 5000;
                    Assert.Equal("W", TcpDevice.Read(client.GetStream().Read, 1));
                }
            }
            finally
            {
                server.Stop();
                clients.ForEach(c => c.Close());
            }
        }

        [Fact]
        public void DisposeStopsListening()
        {
            var server = new SimpleTCPServer { Port = 18402 };
            Assert.True(server.Start());
            TcpClient client = null;
            Assert.True(TcpDevice.WaitFor(() =>
            {
                try { client = new TcpClient("127.0.0.1", 18402); } catch (SocketException) { }
                return client != null;
            }));
            client.Close();

            server.Dispose();
            Assert.False(server.Listening);
            Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", 18402));
        }
    }
}

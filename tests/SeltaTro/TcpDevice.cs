using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SeltaTro.Serial;

namespace Tests.SeltaTro
{
    /// <summary>Plays a device on loopback: a UniPort in TCP mode connects to it.</summary>
    sealed class TcpDevice : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly TcpClient client;

        public TcpDevice(UniPort port)
        {
            listener.Start();
            port.Mode = UniPort.PortMode.TCP;
            port.Host = "127.0.0.1";
            port.Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            port.Open();
            client = listener.AcceptTcpClient();
            client.ReceiveTimeout = 5000;
        }

        public void Send(string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            client.GetStream().Write(data, 0, data.Length);
        }

        public string Receive(int count)
        {
            return Read(client.GetStream().Read, count);
        }

        public static string Read(Func<byte[], int, int, int> read, int count)
        {
            byte[] data = new byte[count];
            for (int n = 0; n < count; )
                n += read(data, n, count - n);
            return Encoding.ASCII.GetString(data);
        }

        public static bool WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
                Thread.Sleep(20);
            return done();
        }

        public void Dispose()
        {
            client.Close();
            listener.Stop();
        }
    }
}

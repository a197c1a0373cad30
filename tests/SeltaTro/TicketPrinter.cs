using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SeltaTro.Serial;

namespace Tests.SeltaTro
{
    /// <summary>
    /// Plays a ticket printer on loopback: the printer (a UniPort in TCP mode) opens a connection
    /// for each ticket, and the bytes received until it closes it are the ticket.
    /// </summary>
    sealed class TicketPrinter : IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public TicketPrinter()
        {
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Connect(UniPort printer)
        {
            printer.Mode = UniPort.PortMode.TCP;
            printer.Host = "127.0.0.1";
            printer.Port = Port;
        }

        /// <summary>The next ticket, as text of one char per byte.</summary>
        public Task<string> Next()
        {
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (var received = new MemoryStream())
                {
                    client.ReceiveTimeout = 10000;
                    client.GetStream().CopyTo(received);
                    return Encoding.GetEncoding("ISO-8859-1").GetString(received.ToArray());
                }
            });
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

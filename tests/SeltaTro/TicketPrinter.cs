using System;
using System.Collections.Generic;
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

        /// <summary>
        /// The answers to the status requests (DLE EOT 4, ESC ACK SOH), one a request, the last
        /// one again for the requests after it; with none the printer does not answer.
        /// </summary>
        public readonly Queue<string> Answers = new Queue<string>();

        /// <summary>The status requests of the Epson (DLE EOT 4) and the Star (ESC ACK SOH).</summary>
        public const string EpsonStatus = "\x10\x04\x04", StarStatus = "\x1B\x06\x01";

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
                {
                    client.ReceiveTimeout = 10000;
                    Encoding latin1 = Encoding.GetEncoding("ISO-8859-1");
                    var ticket = new StringBuilder();
                    var buffer = new byte[4096];
                    for (int n; (n = client.GetStream().Read(buffer, 0, buffer.Length)) > 0; )
                    {
                        ticket.Append(latin1.GetString(buffer, 0, n));
                        string received = ticket.ToString();
                        bool request = received.EndsWith(EpsonStatus, StringComparison.Ordinal) || received.EndsWith(StarStatus, StringComparison.Ordinal);
                        if (request && Answers.Count > 0)
                        {
                            byte[] answer = latin1.GetBytes(Answers.Count > 1 ? Answers.Dequeue() : Answers.Peek());
                            client.GetStream().Write(answer, 0, answer.Length);
                        }
                    }
                    return ticket.ToString();
                }
            });
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }
}

/*
 * Accepts TCP clients on a port and broadcasts strings or bytes to every connected client; nothing
 * is ever read from the sockets. Start builds a listener on all IPv4 interfaces and a background
 * thread that polls for pending connections every half second and adds them to the shared
 * Connections list. Send and the accept loop both lock that list, and a client whose send fails is
 * closed and dropped. Stop clears the Listening flag, waits for the thread to see it, then stops
 * the listener and closes all clients. Port must be set above zero before Start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.Threading;

namespace SeltaTro.Components
{
    public class SimpleTCPServer : Component
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Serves as the accept thread's loop condition; it is written by Start, Stop and the
        /// thread itself, and clearing it is how Stop ends the loop.
        /// </summary>
        private bool _Listening = false;
        private Thread AcceptConnections;


        protected override void Dispose(bool disposing)
        {
            if (disposing && Listening)
            {
                Stop();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion


        private TcpListener Listener = null;
        private List<Socket> Connections = null;

        public SimpleTCPServer()
        {
            InitializeComponent();
            Connections = new List<Socket>();
            Listener = null;
            Port = 0;
            AcceptConnections = new Thread(new ThreadStart(this.Listen));
            Listening = false;
        }

        public SimpleTCPServer(System.ComponentModel.IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Connections = new List<Socket>();
            Listener = null;
            Port = 0;
            Listening = false;
        }

        public bool Listening
        {
            get { return _Listening; }
            private set { _Listening = value; }
        }

        private int _Port;

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        /// <summary>
        /// Gets the local IP address of the current PC
        /// </summary>
        /// <returns></returns>
        public static string GetLocalIPAddress()
        {
            // Returns the first IPv4 address that DNS lists for this host's name, as text. IPv6
            // entries are skipped, and an empty string comes back when no address is IPv4.
            IPHostEntry h = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress p in h.AddressList)
            {
                if (p.AddressFamily == AddressFamily.InterNetwork)
                {
                    return p.ToString();
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Send data to all connected sockets
        /// </summary>
        /// <param name="Data">Data to be sent</param>
        public void Send(string Data)
        {
            lock (Connections)
            {
                for (int i = 0; i < Connections.Count; i++)
                {
                    try
                    {
                        // The string is encoded as ASCII on every pass, so characters outside that
                        // range are replaced during encoding; a failing client does not stop
                        // delivery to the others.
                        Connections[i].Send(ASCIIEncoding.ASCII.GetBytes(Data), SocketFlags.None);
                    }
                    catch
                    {
                        Connections[i].Close();
                        // i-- makes the loop revisit the same index, which now holds the next
                        // socket. With [A, B, C] and B failing at i = 1, B is removed, i becomes
                        // 0, and the loop's i++ moves on to C.
                        Connections.RemoveAt(i--);
                    }
                }
            }
        }

        /// <summary>
        /// Send data to all connected sockets
        /// </summary>
        /// <param name="Data">Data to be sent</param>
        public void Send(byte[] Data)
        {
            lock (Connections)
            {
                for (int i = 0; i < Connections.Count; i++)
                {
                    try
                    {
                        Connections[i].Send(Data, SocketFlags.None);
                    }
                    catch
                    {
                        Connections[i].Close();
                        Connections.RemoveAt(i--);
                    }
                }
            }
        }

        /// <summary>
        /// Begin listening for incoming connections
        /// </summary>
        public bool Start()
        {
            try
            {
                // A port of zero or less makes Start return false without creating anything. An
                // already running server returns true without creating a second listener.
                if (Port > 0)
                {
                    if (!Listening)
                    {
                        lock (Connections)
                        {
                            // Create replaces the list, the listener and the thread. A Thread
                            // object cannot be started twice, so this fresh thread per Start is
                            // what lets the server start again after Stop.
                            Create();
                            // Set before the thread runs, so a second Start call sees the server
                            // as running and skips this block.
                            Listening = true;
                            AcceptConnections.Start();
                        }
                    }

                    return true;
                }

                return false;
            }
            catch (Exception E)
            {
                // On failure the listener is dropped and the error goes only to Trace; the caller
                // just sees false.
                Listener = null;
                Trace.WriteLine(E.ToString());

                return false;
            }
        }

        /// <summary>
        /// Stop listening for incoming connections
        /// </summary>
        public void Stop()
        {
            try
            {
                Listening = false;
                // Join returns once the accept loop sees Listening as false, which can take up to
                // about one 500 ms sleep.
                AcceptConnections.Join();
                // The listener is stopped only after the thread has ended, so the loop never calls
                // Pending on a stopped listener.
                Listener.Stop();

                foreach (Socket socket in Connections)
                {
                    socket.Close();
                }

                Connections.Clear();
            }
            catch (Exception E)
            {
                // Errors during shutdown are written to Trace and not rethrown.
                Trace.WriteLine(E.ToString());
            }
        }

        /// <summary>
        /// Create the server socket
        /// </summary>
        private void Create()
        {
            Connections = new List<Socket>();
            // Listens on all IPv4 interfaces, the host's own address and loopback alike.
            Listener = new TcpListener(IPAddress.Any, Port);
            AcceptConnections = new Thread(new ThreadStart(this.Listen));
        }

        /// <summary>
        /// Add all the pending connections to the Connections list
        /// </summary>
        private void Listen()
        {
            try
            {
                if (Listener != null)
                {
                    Listener.Start();
                    Listening = true;

                    while (Listening)
                    {
                        // Pending is checked first so that AcceptSocket does not block; a blocked
                        // accept would keep the loop from seeing Listening go false. At most one
                        // client is accepted per half-second pass.
                        if (Listener.Pending())
                        {
                            lock (Connections)
                            {
                                Connections.Add(Listener.AcceptSocket());
                            }
                        }

                        Thread.Sleep(500);
                    }
                }
            }
            catch (Exception E)
            {
                // A listener error ends the accept thread. Listening goes false so that Start may
                // be called again, and the exception is traced.
                Listening = false;
                Listener.Stop();
                Trace.WriteLine(E.ToString());
            }
        }

    }
}

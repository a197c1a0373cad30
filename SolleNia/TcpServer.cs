/*
 * Sends the gross weight of a named scale to every connected TCP client about four times a second.
 * Start launches two threads. DoWork listens on Port and adds each accepted socket to Clients,
 * while Transmit polls the scale by Name, builds a fixed-layout frame and passes it to SendData.
 * Both threads share Clients under a lock on the list. Stop clears Active so that both loops end,
 * and stops the listener so that a blocked accept returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;

namespace SolleNia {
    class TcpServer {
        private TcpListener listener = null;
        private Thread worker;

        private List<Socket> _Clients;
        public List<Socket> Clients { get { return _Clients; } }
        /// <summary>
        /// Loop flag for both threads; Start sets it and Stop clears it.
        /// </summary>
        public bool Active { get; protected set; }
        /// <summary>
        /// Besides labelling trace messages, this is the scale name that Transmit queries.
        /// </summary>
        public string Name { get; set; }
        public int Port { get; set; }

        ////////////////////////////////////////////////////////////////////////
        public TcpServer() {
            _Clients = new List<Socket>();
        }

        ////////////////////////////////////////////////////////////////////////
        public void SendData( string Data ) {
            if ( string.IsNullOrEmpty( Data ) )
                return;
            // Convert the string into an array of bytes
            byte[] bytes = Encoding.ASCII.GetBytes( Data );
            // Loop through all the clients, pawing off the data until an error is encoutered
            // In which case, the client is disconnected and removed from thel list
            lock ( _Clients ) {
            // Walks backwards so that removing a failed client doesn't shift the index of clients
            // still to be visited.
            for ( int cnt = Clients.Count - 1; cnt >= 0; cnt-- ) {
                Socket s = Clients[ cnt ];
                try {
                    s.Send( bytes );
                } catch ( Exception e ) {
                    Trace.WriteLine( e.ToString() );
                    // A client whose send throws is dropped, so a closed connection is pruned on
                    // the next broadcast.
                    Clients.Remove( s );
                }
            }
            }
        }

        public void Start() {
            try {
                // With no positive port, neither thread starts and Active stays false.
                if ( Port <= 0 )
                    return;
                Active = true;
                worker = new Thread( DoWork );
                worker.Start();
                Thread transmitter = new Thread( Transmit );
                transmitter.Start();
            } catch ( Exception ex ) {
                System.Diagnostics.Trace.WriteLine( string.Format( "{0} start error: {1}", Name, ex.ToString() ) );
            }
        }

        public void Stop() {
            try {
                Active = false;
                listener.Stop();
                worker.Abort();
            } catch ( Exception ex ) {
                System.Diagnostics.Trace.WriteLine( string.Format( "{0} stop error: {1}", Name, ex.ToString() ) );
            }
        }

        void DoWork() {
            try {
                // Accept any connections
                IPAddress ipad = IPAddress.Parse( "0.0.0.0" );
                listener = new TcpListener( ipad, Port );
                listener.Start();

                while ( Active ) {
                    // Blocks until a client connects, and Active is only checked after each
                    // accept, so Stop relies on listener.Stop making this call throw to leave the
                    // loop.
                    Socket s = listener.AcceptSocket();
                    lock ( _Clients ) Clients.Add( s );
                }
            } catch ( Exception e ) {
                Trace.WriteLine( e.ToString() );
            }
        }

        void Transmit()
        {
            char status = ' ';
            string data = string.Empty;
            float Weight = 0;
            while ( Active ) {
                try {
                    if ( CbScale.ScaleDevice.ValidName( Name ) )
                    {
                        ScaleDefinition.IScaleStatus ss = CbScale.ScaleDevice.GetStatus( Name );
                        ScaleDefinition.WeightValue wt = CbScale.ScaleDevice.GetGross( Name );
                        status = ' ';
                        // Later checks override earlier ones, giving the precedence Z, then M,
                        // then O, then U, then I. For example, an unstable reading of 0 is sent as
                        // Z, and a stable negative reading is sent as U.
                        if ( ss.InvalidWeight ) status = 'I';
                        if ( ss.UnderWeight || wt.fValue < 0 ) status = 'U';
                        if ( ss.OverWeight ) status = 'O';
                        if ( !ss.StableWeight ) status = 'M';
                        Weight = wt.fValue;
                        if ( Weight == 0 )
                            status = 'Z';
                        // The frame is STX, the weight right-aligned in 8 characters, the letters
                        // L and G, the status character, then CR LF. A stable 12.5 becomes STX,
                        // four spaces, "12.5", "LG", a space, CR LF.
                        data = string.Format("{0}{1,8}{2}{3}{4}\r\n", '\x02', Weight, 'L', 'G', status);
                        SendData( data );
                    }
                } catch ( Exception e ) {
                    Trace.WriteLine( string.Format( "{0} send error: {1}", Name, e.ToString() ) );
                }
                // Waits 250 ms per cycle, including after an error or an unknown scale name.
                Thread.Sleep( 250 );
            }
        }
    }
}

using System;
using System.ComponentModel;
using System.Text;

using System.Net;
using System.Net.Sockets;
using System.Threading;

using System.Windows.Forms;

using System.Runtime.CompilerServices;

using SeltaTro.Components;
using SeltaTro.Utility;
using BackgroundWorker = SeltaTro.Utility.BackgroundWorker;

namespace SeltaTro.Serial
{
	/// <summary>Serial I/O component that reaches a device through a COM port, a TCP connection or a TCP server.</summary>
	public class UniPort : Component
	{
		/// <summary>
		/// Raised once per received byte, with the byte value 0–255 converted directly to a char.
		/// </summary>
		public delegate void CharacterReceivedHandler(char c);

		private SimpleTCPServer simpleTCPServer1;
		private System.ComponentModel.IContainer components = null;
		private Port com_port;

		private TcpClient client;
		private NetworkStream datastream;

		/// <summary>
		/// Private backing field; subscribers attach through OnCharacterReceived.
		/// </summary>
		private event CharacterReceivedHandler CharacterReceived;
		BackgroundWorker backgroundWorker1 = new BackgroundWorker();

		/// <summary>Common baud rate constants used for serial devices.</summary>
		public enum BaudRate
		{
			/// <summary>300 bits/second.</summary>
			br300,
			/// <summary>1200 bits/second.</summary>
			br1200,
			/// <summary>2400 bits/second.</summary>
			br2400,
			/// <summary>4800 bits/second.</summary>
			br4800,
			/// <summary>9600 bits/second.</summary>
			br9600,
			/// <summary>19200 bits/second.</summary>
			br19200,
			/// <summary>38400 bits/second.</summary>
			br38400,
			/// <summary>57600 bits/second.</summary>
			br57600,
			/// <summary>115200 bits/second.</summary>
			br115200,
			/// <summary>600 bits/second.</summary>
			br600
		}
		/// <summary>Data width constants.</summary>
		public enum DataWidth
		{
			/// <summary>Seven bits.</summary>
			db7,
			/// <summary>Eight bits.</summary>
			db8
		}
		/// <summary>Parity constants.</summary>
		public enum DataParity
		{
			/// <summary>No parity.</summary>
			None,
			/// <summary>Odd parity.</summary>
			Odd,
			/// <summary>Even parity.</summary>
			Even
		}

		/// <summary>Available port modes.</summary>
		public enum PortMode
		{
			/// <summary>COM port.</summary>
			COM,
			/// <summary>TCP/IP port.</summary>
			TCP,
			/// <summary>
			/// Server mode goes through the embedded SimpleTCPServer, which listens on ServerPort
			/// rather than Port.
			/// </summary>
			SERVER,
		}
		private BaudRate baud;
		private DataWidth dataBits;
		private string host;
		private Control invokeThrough;
		private Parity parity;
		private PortMode port_mode;
		private int port_num;

		#region Construction and Disposal
		/// <summary>Cleans up any resources being used.</summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && IsOpen )
			{
				Close();
			}
			// The container holds simpleTCPServer1, so disposing it also disposes the server.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.simpleTCPServer1 = new SimpleTCPServer( components );                       
			simpleTCPServer1.Port = 0;
		}
		#endregion

		/// <summary>
		/// Create a new UniPort.
		/// </summary>
		public UniPort()
		{
			InitializeComponent();
			// Replaces the worker made by the field initializer; DoWork is attached only to this
			// instance.
			backgroundWorker1 = new BackgroundWorker();
			// The worker does no marshaling itself; each received character is passed through this
			// component's InvokeThrough in backgroundWorker1_DoWork.
			backgroundWorker1.InvokeThrough = null;
			backgroundWorker1.DoWork += new BackgroundWorker.ThreadEventHandler(backgroundWorker1_DoWork);
		}

		///<summary>
		/// Create a new UniPort within a container.
		/// </summary>
		/// <param name="container"></param>
		public UniPort( IContainer container )
		{
			container.Add( this );
			InitializeComponent();
			backgroundWorker1 = new BackgroundWorker();
			backgroundWorker1.InvokeThrough = null;
			backgroundWorker1.DoWork += new BackgroundWorker.ThreadEventHandler(backgroundWorker1_DoWork);

		}

		#region Public Properties
		/// <summary>
		/// The desired baud rate.
		/// </summary>
		public BaudRate Baud
		{
			get{ return this.baud; }
			set{ this.baud = value; }
		}
		/// <summary>
		/// The desired data bits width.
		/// </summary>
		public DataWidth DataBits
		{
			get{ return this.dataBits; }
			set{ this.dataBits = value; }
		}

		/// <summary>
		/// The desired host address for TCP/IP connection.
		/// </summary>
		public string Host
		{
			get{ return this.host; }
			set{ this.host = value; }
		}

		/// <summary>
		/// This is a Control used to marshal CharacterReceived events. In a Windows Forms application you should assign one of your forms to this property.
		/// </summary>
		public Control InvokeThrough
		{
			get{ return this.invokeThrough; }
			set{ this.invokeThrough = value; }
		}

		/// <summary>
		/// True if the port is open.
		/// </summary>
		public bool IsOpen
		{
			get
			{
				try
				{
					// TCP counts as open whenever a client object exists, even if the remote end
					// has gone; only Close sets it back to null.
					if( Mode == PortMode.COM )
						return com_port!=null && com_port.IsOpen;
					else if( Mode == PortMode.TCP )
						return client != null;
					else
						return this.simpleTCPServer1.Listening;
				}
				catch
				{
					// Any exception while checking is reported as closed instead of propagating.
					System.Diagnostics.Trace.WriteLine("Port Error");
					return false;
				}
			}
		}
		/// <summary>
		/// The desired parity setting.
		/// </summary>
		public Parity Parity
		{
			get{ return this.parity; }
			set{ this.parity = value; }
		}
		/// <summary>
		/// The mode of operation
		/// </summary>
		public PortMode Mode
		{
			get{ return this.port_mode; }
			set{ this.port_mode=value; }
		}
		/// <summary>
		/// The port number for the desired operation mode.
		/// </summary>
		public int Port
		{
			get{ return this.port_num; }
			set{ this.port_num=value; }
		}

		/// <summary>
		/// Get or set the port number for this UniPort when in Server mode.
		/// </summary>
		public int ServerPort
		{
            get {
                if( this.simpleTCPServer1 != null)
                    return this.simpleTCPServer1.Port;
			    else
                    return 0;
            }
            set {
                if( this.simpleTCPServer1 !=null )
                    this.simpleTCPServer1.Port = value;
            }
		}

		/// <summary>
		/// True if the UniPort is listening when in Server mode.
		/// </summary>
		public bool Listen
		{
            get {
                if( this.simpleTCPServer1 != null)
                    return this.simpleTCPServer1.Listening;
			    else
                    return false;
            }
            set {
			    // Start or Stop is called only on a real change, so assigning the current value
			    // again does nothing.
			    if( value != this.simpleTCPServer1.Listening )
                {
                    if( value )
                        this.simpleTCPServer1.Start();
                    else
                        this.simpleTCPServer1.Stop();
		    	}
            }
		}

		/// <summary>
		/// Return the number of bytes in the input buffer.
		/// </summary>
		public long BytesAvailable
		{
			get
			{
				if( Mode==PortMode.COM )
				{
					if( this.com_port!=null )
						return com_port.InBufferCount;
				}
				else
				{
					// Server mode also lands here; it returns 0 unless a TCP client and stream
					// exist.
					if( datastream != null && client != null )
						return client.Client.Available;
				}
				return 0; 
            }
		}
		#endregion

		#region Events
		/// <summary>Fires when a character is received on the serial port. You can use this to implement a serial protocol.</summary>
		/// <param name="c">The character that was received.</param>
		public event CharacterReceivedHandler OnCharacterReceived
		{
			// Synchronized locks on this instance, so handlers can be added or removed from any
			// thread.
			[MethodImpl( MethodImplOptions.Synchronized )]
			add{ CharacterReceived +=value; }
			[MethodImpl( MethodImplOptions.Synchronized )]
			remove{ CharacterReceived -=value; }
		}
		#endregion

		#region Operational Public Methods
		/// <summary>Call this method to close TCP, Server, or COM port access.</summary>
		public virtual void Close()
		{ 
			// Mode must still be the one used in Open, since only the transport for the current
			// Mode is closed.
			if( Mode==PortMode.COM )
			{
				if( this.com_port!=null )
				{
					// Closed, disposed and nulled so IsOpen reports false and the next Open builds
					// a fresh port.
					com_port.Close();
					com_port.Dispose();
					com_port = null;
				}
			}
			else if( Mode==PortMode.TCP )
			{
				try
				{
					try{
					// The worker loop checks CancellationPending every 25 ms; this waits at most 3
					// seconds for it to end, then closes the socket anyway.
					backgroundWorker1.CancelAsync();
					DateTime due = DateTime.Now.AddSeconds(3);
                    while (backgroundWorker1.IsBusy)
                    {
                        if( DateTime.Now > due )
                            break;
                    }
                    if( client != null )
					    client.Close();
					}
					catch( Exception ex ){
						System.Diagnostics.Trace.WriteLine(ex.ToString());
					}
				}
				finally
				{
					// Nulling client makes IsOpen false even if closing failed, which also ends
					// the worker loop.
					client = null;
				}
			}
			else
				this.simpleTCPServer1.Stop();
		}
		/// <summary>
		/// Flush all data in the network or serial input buffer.
		/// </summary>
		public virtual void FlushInputBuffer()
		{
			if( Mode==PortMode.TCP )
				datastream.Flush();
		}

		/// <summary>Call this method to open the UniPort in COM or TCP/IP mode.</summary>
		public virtual void Open()
		{
			// Changes to Mode, Port, Baud, DataBits or Parity take effect only after Close and a
			// new Open.
			if( IsOpen )	// Already open. Ignore.
				return;

			if( Mode==PortMode.COM )
			{
				HandshakeNone hs = new HandshakeNone();

				// Set Baud rate
				switch( Baud )
				{
					case BaudRate.br300:
						hs.BasicSettings.BaudRate = BaudRates.CBR_300;
						break;
					case BaudRate.br600:
						hs.BasicSettings.BaudRate = BaudRates.CBR_600;
						break;
					case BaudRate.br1200:
						hs.BasicSettings.BaudRate = BaudRates.CBR_1200;
						break;
					case BaudRate.br2400:
						hs.BasicSettings.BaudRate = BaudRates.CBR_2400;
						break;
					case BaudRate.br4800:
						hs.BasicSettings.BaudRate = BaudRates.CBR_4800;
						break;
					case BaudRate.br19200:
						hs.BasicSettings.BaudRate = BaudRates.CBR_19200;
						break;
					case BaudRate.br38400:
						hs.BasicSettings.BaudRate = BaudRates.CBR_38400;
						break;
					case BaudRate.br57600:
						hs.BasicSettings.BaudRate = BaudRates.CBR_57600;
						break;
					case BaudRate.br115200:
						hs.BasicSettings.BaudRate = BaudRates.CBR_115200;
						break;
					// br9600 and any value without its own case give 9600.
					default:
						hs.BasicSettings.BaudRate = BaudRates.CBR_9600;
						break;
				}
				// set data bits
				switch( DataBits )
				{
					case DataWidth.db7:
						hs.BasicSettings.ByteSize = 7;
						break;
					default:
						hs.BasicSettings.ByteSize = 8;
						break;
				}
				// set parity
				switch( this.Parity )
				{
					case Parity.Even:
						hs.BasicSettings.Parity = Parity.Even; 
						break;
					case Parity.Space:
						hs.BasicSettings.Parity = Parity.Space; 
						break;
					case Parity.Odd:
						hs.BasicSettings.Parity = Parity.Odd;
						break;
					case Parity.Mark:
						hs.BasicSettings.Parity = Parity.Mark;
						break;
					default: //dp_None:
						hs.BasicSettings.Parity = Parity.None;
						break;
				}

				// Port 1 gives the device name "COM1:".
				com_port = new Port(String.Format("COM{0}:",this.Port), hs);

				// A threshold and input length of 1 make DataReceived fire per byte with a
				// one-byte Input, which com_port_DataReceived relies on when it reads only buf[0].
				com_port.RThreshold = 1;
				com_port.InputLen = 1;
				com_port.SThreshold = 1;
				// The handler is attached before Open so no incoming byte arrives without it.
				com_port.DataReceived +=new Port.CommEvent(com_port_DataReceived);

				System.Diagnostics.Trace.WriteLine( string.Format("Opening COM{0}",this.Port));
				com_port.Open();
			}
			else if( Mode==PortMode.TCP )
			{
				// Without a host, or with Port 0 or below, nothing is opened and no error is
				// raised.
				if( !string.IsNullOrEmpty( Host) && this.Port>0 )
				{
					TcpClient tcpclnt = new TcpClient();
					// IPAddress.Parse accepts only a literal address; a host name throws.
					IPEndPoint ep = new IPEndPoint(IPAddress.Parse( Host ), this.Port );
					tcpclnt.Connect( ep );

					this.client = tcpclnt;

					this.datastream = client.GetStream();

                    // Started last because the worker reads datastream and stops as soon as IsOpen
                    // is false.
                    this.backgroundWorker1.RunWorkerAsync();
				}
			}
			else
				this.simpleTCPServer1.Start();
		}
		#endregion

		#region private event handlers
		/// <summary>
		/// data received on Virtual COM port.
		/// </summary>
		private void com_port_DataReceived()
		{
            try
            {
			    byte[] buf = new byte[1];
			    // get data from serial port
			    buf= com_port.Input;

			    byte b = buf[0];
			    // Convert.ToChar maps each byte to the char with the same code, 0–255.
			    char c = Convert.ToChar(b);

			    // Invoke blocks this thread until the UI thread has run the handlers.
			    if( InvokeThrough != null && InvokeThrough.InvokeRequired )
				    this.InvokeThrough.Invoke( new CharacterReceivedHandler( DoCharacterReceived ), new object[]{ c } );
			    else
				    DoCharacterReceived( c );
            }
            catch (Exception ex)
            {
                // Errors are traced and not rethrown to the port's event thread.
                System.Diagnostics.Trace.WriteLine(ex.Message);
            }
        }
		#endregion

		#region Write methods
		/// <summary>
		/// Write an array of bytes to the output buffer.
		/// </summary>
		/// <param name="data"></param>
		public virtual void Send( byte[] data )
		{
			if( Mode == PortMode.COM )
			{
				if( IsOpen )
					com_port.Output = data;
			}
			else if( Mode == PortMode.TCP )
			{
				if( client != null && datastream != null )
				{
					// data must not be null here; its Length is read directly.
					datastream.Write( data, 0, data.Length );
				}
			}
			else
				this.simpleTCPServer1.Send(data);
		}
		/// <summary>
		/// Write a single character to the output buffer.
		/// </summary>
		/// <param name="c"></param>
		public virtual void Send( char c )
		{
			if(IsOpen)
			{
				byte[] data = new byte[1];
				// Convert.ToByte throws OverflowException for chars above U+00FF, so only codes
				// 0–255 can be sent one at a time.
				data[0]=Convert.ToByte(c);
				
				if( Mode == PortMode.COM )
				{
					com_port.Output = data;
				}
				else if( Mode == PortMode.TCP )
				{
					if( client != null && datastream != null )
					{
						datastream.WriteByte( data[0] );
					}
				}
				else
					this.simpleTCPServer1.Send(c.ToString());
            }
		}
        /// <summary>
        /// Write a string to the output buffer.
        /// </summary>
        /// <param name="Data"></param>
        public virtual void Send( string Data )
        {
			if( IsOpen && !string.IsNullOrEmpty( Data ) )
			{
				// Encoding.ASCII turns every char above 127 into '?', unlike Send(char), which
				// sends codes up to 255 unchanged.
				byte[] data = Encoding.ASCII.GetBytes( Data );
				if( Mode == PortMode.COM )
				{
					com_port.Output = data;
				}
				else if( Mode == PortMode.TCP )
				{
					if( client != null && datastream != null )
					{
						datastream.Write( data, 0, data.Length );
					}
				}
				else
					this.simpleTCPServer1.Send(Data);
            }
        }
        #endregion

		#region Protected methods
		/// <summary>
		/// Raises the CharacterReceived event.
		/// </summary>
		/// <param name="c">Character that was received.</param>
		protected virtual void DoCharacterReceived( char c )
		{
			// Handler exceptions are traced, so one failing subscriber does not stop the receive
			// loop.
			try
			{
				if( CharacterReceived != null )
					CharacterReceived( c );
			}
			catch( Exception ex )
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
			}
		}

		private void backgroundWorker1_DoWork() {
            // Ends when Close cancels the worker or nulls client.
            while( IsOpen && !backgroundWorker1.CancellationPending )
			{
				try{
					System.Threading.Thread.Sleep(25); // slow polling is the only reliable way??
					if( datastream.DataAvailable )
					{
                        // Reads exactly the count available at this moment; bytes arriving
                        // meanwhile wait for the next poll.
                        int count = client.Client.Available;
						for( long j=0; j<count; j++ )
						{
							char c = Convert.ToChar(datastream.ReadByte());

							if( InvokeThrough != null && InvokeThrough.InvokeRequired )
								this.InvokeThrough.Invoke( new CharacterReceivedHandler( DoCharacterReceived ), new object[]{ c } );
							else
								DoCharacterReceived( c );
						}
					}
				}
				catch( Exception exc ){
					// Errors are traced and polling continues until the port closes.
					System.Diagnostics.Trace.WriteLine(exc.ToString());
				}
			}
		}
		#endregion

		/// <summary>
		/// Read the next byte in the input buffer.
		/// </summary>
		/// <returns>Byte in buffer or exception if unable to read</returns>
		public int ReadByte()
		{
			// Throws when nothing is buffered, and always in Server mode.
			if( this.BytesAvailable > 0 )
			{
				if( Mode == PortMode.COM )
				{
					if( IsOpen )
					{
						byte[] input = com_port.Input;
						if( input.Length > 0 )
							return input[0];
					}
				}
				else if( Mode == PortMode.TCP )
				{
					if( datastream != null )
					{
						return datastream.ReadByte();
					}
				}
			}
			throw new Exception("Unable to read byte"); 
		}

	}
}

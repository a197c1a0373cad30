using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Diagnostics;

namespace SeltaTro.Debug
{
	/// <summary>
	/// Simple worker class to "catch" incoming information on a socket.
	/// This implementation doesn't actually keep the info because I didn't
	/// want it to "fill up" and consume too much memory.
	/// </summary>
	public class TcpClient
	{
		private Socket _Socket = null;
		private Thread _Thread = null;
		private bool _IsActive;
        public bool IsActive
        {
            get => _IsActive;
            set => _IsActive = value;
        }		

		public Socket Socket
		{
			get{ return _Socket; }
		}

		public TcpClient(Socket Client)
		{
			_Socket = Client;
			// doesn't really start until StartThread is called
		}

		/// <summary>
		/// Starts at most one worker thread; later calls return early.
		/// </summary>
		private void StartThread() 
		{
			if (_Thread != null)
				return;
			IsActive = true;
			_Thread = new Thread(new ThreadStart(WorkerThread));
			_Thread.Start();
		}

		private void WorkerThread()
		{
			while (IsActive)
			{
				// Polls every 500 ms and discards whatever has arrived, so the receive buffer
				// never fills.
				Thread.Sleep(500);
				// keep the buffer empty
				int Avail = Socket.Available;
				if (Avail > 0)
				{
					byte[] Buffer = new byte[Avail];
					Socket.Receive(Buffer);
				}
			}
		}

	}

	/// <summary>
	/// Trace listener that sends each completed trace line as ASCII to every viewer connected on
	/// port 5050.
	/// </summary>
	public class RemoteListener : TraceListener
	{
		private Thread thread = null;
		private bool IsActive = false;

		private string TraceLine = string.Empty;

		System.Collections.Generic.List<Socket> Clients = new System.Collections.Generic.List<Socket>();

		public RemoteListener()
		{
			InitializeListener();
		}

		public RemoteListener(string name)
			: base(name)
		{
			InitializeListener();
		}

		private void InitializeListener()
		{
			try
			{
				// Registers and starts the server on the device and on Mono playing it; on the
				// Windows desktop, where the designer runs, the listener stays idle.
				if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					thread = null;
					Trace.Listeners.Add(this);
					StartServer();
				}
			}
			catch (Exception)
			{

			}
		}

		protected override void Dispose(bool disposing)
		{
			try
			{
				StopServer();
			}
			catch (Exception)
			{

			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Text is only accumulated here; nothing is sent until WriteLine.
		/// </summary>
		public override void Write(string message)
		{
			TraceLine = TraceLine + message;
		}

		public override void WriteLine(string message)
		{
			TraceLine = string.Format("{0}{1}\r\n", TraceLine, message);
			try
			{
				SendToClients(TraceLine);
			}
			finally
			{
				// Cleared even if sending throws, so part of a line is never sent twice.
				TraceLine = string.Empty;
			}
		}

		#region Server Stuff

		private void StartServer()
		{
			if (thread != null)
				return;

			IsActive = true;
			thread = new Thread(new ThreadStart(WorkerThread));
			// A trace feed does not keep the process alive once the program has stopped.
			thread.IsBackground = true;
			thread.Start();
		}

		private void StopServer()
		{
			try
			{
				try
				{
					IsActive = false;
					lock (Clients) Clients.Clear();
					thread.Abort();
				}
				catch (Exception)
				{

				}
			}
			finally
			{
				thread = null;
			}
		}

		private void WorkerThread()
		{
			try
			{
				IPAddress address = GetIP();
				if (address == null)
					return;
				// Runs only when the host has an IPv4 address, and then listens on all IPv4
				// interfaces, that address and loopback alike.
				TcpListener server = new TcpListener(IPAddress.Any, 5050);
				server.Start();
				// Accepts viewers until the thread is aborted or the listener fails.
				while (true)
				{
					// wait for client connection
					Socket newSocket = server.AcceptSocket();
					lock (Clients) Clients.Add(newSocket);
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Returns null when the host lookup fails or finds no IPv4 address.
		/// </summary>
		public static IPAddress GetIP()
		{
			try
			{
				IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());
				foreach (IPAddress address in ipEntry.AddressList)
				{
					if (address.AddressFamily == AddressFamily.InterNetwork)
					{
						return address;
					}
				}
				return null;
			}
			catch
			{
				return null;
			}
		}

		public void SendToClients(string message)
		{
			try
			{
				ASCIIEncoding encoding = new ASCIIEncoding();
				byte[] buffer = encoding.GetBytes(message);
				// Iterates backwards so removing a client does not skip the next one.
				lock (Clients)
				for (int i = Clients.Count - 1; i >= 0; i--)
				{
					Socket client = Clients[i];
					try
					{
						if (client.Connected)
						{
							client.Send(buffer);
						}
						else
						{
							// Viewers that have disconnected or fail to send are dropped from the
							// list.
							Clients.Remove(client);
						}
					}
					catch
					{
						Clients.Remove(client);
					}
				}
			}
			catch
			{

			}
		}

		#endregion
	}
}

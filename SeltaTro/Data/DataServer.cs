using System.ComponentModel;
using RemObjects.SDK.Server;
using RemObjects.SDK.RTL;

namespace SeltaTro.Data
{
	/// <summary>
	/// Summary description for DataServer.
	/// </summary>
	public class DataServer : System.ComponentModel.Component
	{
		#region Members

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Port is read only when StartServer creates the channel. A change takes effect only after
        /// StopServer and then StartServer.
        /// </summary>
        private int _Port = 8095;
        private RemObjects.SDK.Server.IpHttpServerChannel fServerChannel;
        private RemObjects.SDK.Message binServerMessage;
        private RemObjects.SDK.Message soapServerMessage;
        private RemObjects.SDK.JsonMessage jsonServerMessage;
		#endregion

        #region Constructor
        public DataServer()
		{
			// This call is required by the Windows.Forms Component Designer.
			InitializeComponent();
		}
        #endregion

        #region DataServer
        public DataServer(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
	
			InitializeComponent();
		}
        #endregion

        #region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        #endregion

        #region Component Designer generated code
        /// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
		#endregion
    
        #region Properties
        /// <summary>
        /// Returns or sets the port number of the Rem Objects Server
        /// </summary>
        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }
        #endregion

        #region StartServer
        /// <summary>
        /// Start the Rem Objects Server
        /// </summary>
        public void StartServer()
        {
            // The channel and messages are built only when no channel exists. Later calls just
            // activate the existing channel.
            if (fServerChannel == null)
            {
                // Registers the assembly holding DatabaseService so RemObjects can resolve the
                // service types.
                RemObjects.SDK.TypeManager.TypeAssemblies.Add(typeof(SeltaTro.Data.DatabaseService).Assembly);

                binServerMessage = new RemObjects.SDK.BinMessage();
                soapServerMessage = new RemObjects.SDK.SoapMessage();
                jsonServerMessage = new RemObjects.SDK.JsonMessage();

                fServerChannel = new RemObjects.SDK.Server.IpHttpServerChannel();
                fServerChannel.Port = Port;
                fServerChannel.SendCrossOriginHeader = true;            // needed for browser-based clients to use our server
                // These names are the keys that route incoming requests to the binary, SOAP or
                // JSON message format.
                fServerChannel.Dispatchers.Add("bin", binServerMessage);
                fServerChannel.Dispatchers.Add("soap", soapServerMessage);
                fServerChannel.Dispatchers.Add("json", jsonServerMessage);

                // setup Json
                jsonServerMessage.WrapResult = true;
                // JSON options are set before Activate, so the first request already uses them.
                jsonServerMessage.SessionIdAsId = true;
                jsonServerMessage.SendExtendedException = true;
            }
            fServerChannel.Activate();
        }
        #endregion

        #region StopServer
        /// <summary>
        /// Stop the Rem Objects Server
        /// </summary>
        public void StopServer()
        {
            // Requires an earlier StartServer, since fServerChannel is null otherwise. Nulling it
            // afterwards lets the next StartServer build a fresh channel with the current Port.
            fServerChannel.Deactivate();
            fServerChannel.Dispose();
            fServerChannel = null;
        }
        #endregion

    }
}

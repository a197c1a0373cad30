/*
 * Talks to a device over TCP using null-terminated XML commands and exposes the parsed replies as
 * properties. Open connects to a numeric IP address and port and starts a polling thread,
 * PortMonitor, which feeds each received byte to ProcessCharacter. A '\0' byte completes Response
 * and raises the shared success flag. SendCommand writes one wrapped command and then polls that
 * flag until a reply arrives or TimeOut seconds pass; Response and success hold only one reply at
 * a time. The Get and VNC methods are built on SendCommand and read Response as XML, and Close
 * clears the client, which ends the polling loop.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace SeltaTro.Components
{
    public class DiadeXml : Component
    {
        #region XML Commands

        /// <summary>
        /// Command bodies whose {0} placeholders are filled by string.Format in SendCommand, which
        /// also wraps each body in a Command element and inserts the values as given.
        /// </summary>
        private const string CmdStartVNC = "<Name>Core.VNCStart</Name><Data><PSW Value=\"{0}\" /></Data>";
        private const string CmdStopVNC = "<Name>Core.VNCStop</Name><Data />";
        private const string CmdGetScaleNames = "<Name>Core.GetAlias</Name><Data />";
        private const string CmdGetBSPInfo = "<Name>Core.BSPInfo</Name>";
        private const string CmdGetGross = "<Name>Core.SERVICECALL</Name><Data><Alias>{0}</Alias><COMMAND><READ Name=\"GROSS\" /></COMMAND></Data>";
        private const string CmdGetFirmwareVersion = "<Name>Core.SERVICECALL</Name><Data><Alias>{0}</Alias><COMMAND><READ Name=\"FIRMWARE RELEASE\" /></COMMAND></Data>";
        private const string CmdGetScaleDiagnostics = "<Name>Core.SERVICECALL</Name><Data><Alias>{0}</Alias><COMMAND><READ Name=\"SCALE DIAG\" /></COMMAND></Data>";

        #endregion

        #region Public Delegates

        public delegate void StateChangedDelegate(object sender);

        #endregion

        #region Private Fields

        /// <summary>
        /// tcpClient doubles as the connection state: IsActive is true exactly while it is
        /// non-null.
        /// </summary>
        private TcpClient tcpClient = null;
        private NetworkStream dataStream = null;
        private Thread thread = null;
        /// <summary>
        /// Set by the monitor thread when a '\0' ends a reply and read by the polling loop in
        /// SendCommand, which clears it before each send.
        /// </summary>
        private bool success = false;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised with this component as sender after Open connects and after Close disconnects, on
        /// the thread that called them.
        /// </summary>
        public event StateChangedDelegate OnStateChanged;

        #endregion

        #region Public Properties

        public string BSPCode { get; protected set; }

        public string BSPDate { get; protected set; }

        public string BSPVersion { get; protected set; }

        public string FirmwareVersion { get; protected set; }

        public double Gross { get; protected set; }

        public string SerialNumber { get; protected set; }

        public double Temperature { get; protected set; }

        public string Units { get; protected set; }

        public string Host
        {
            get { return _Host; }
            set { _Host = value; }
        }

        public Control InvokeThrough { get; set; }

        public bool IsActive
        {
            get { return tcpClient != null; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        /// <summary>
        /// Last complete reply text without its terminator; cleared at the start of each
        /// SendCommand.
        /// </summary>
        public string Response { get; protected set; }

        /// <summary>
        /// Seconds that SendCommand waits for a reply; with no setter it stays at the _TimeOut
        /// default of 2.
        /// </summary>
        public int TimeOut
        {
            get { return _TimeOut; }
        }

        #endregion

        #region Private Fields

        private IContainer components = null;
        private int _Port = 5001;
        /// <summary>
        /// Partial reply text gathered by the monitor thread between terminators.
        /// </summary>
        private string buffer = string.Empty;
        private string _Host = "127.0.0.1";
        private int _TimeOut = 2;

        #endregion

        #region Constructor

        public DiadeXml()
        {
            InitializeComponent();
        }

        public DiadeXml(System.ComponentModel.IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #endregion

        #region Component Methods

        /// <summary>
        /// Exceptions from Close are swallowed so that the rest of disposal still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                Close();
            }
            catch
            {
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Calling Open while already connected does nothing. Otherwise it validates Host and Port
        /// (1 to 65535), connects, and only then starts the monitor and raises the state event.
        /// </summary>
        public void Open()
        {
            if (IsActive) return;

            if (string.IsNullOrEmpty(Host)) throw new Exception("Please specify a host");
            if (Port <= 0 || Port > 65535) throw new Exception("Port number is outside of expected range");

            tcpClient = new TcpClient();

            try
            {
                // IPAddress.Parse accepts only a numeric address, so a host name throws
                // FormatException here; the catch rethrows it after cleanup.
                IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse(Host), Port);

                tcpClient.Connect(ipEnd);
                dataStream = tcpClient.GetStream();
            }
            catch
            {
                // Clearing tcpClient before rethrowing leaves IsActive false, so a later Open can
                // try again.
                tcpClient.Close();
                tcpClient = null;
                throw;
            }

            // The monitor thread starts only after the stream exists, because it reads both
            // tcpClient and dataStream.
            thread = new Thread(PortMonitor);
            thread.Start();

            DoStateChanged();
        }

        #endregion

        #region Protected Methods

        protected virtual void DoStateChanged()
        {
            if (OnStateChanged != null) OnStateChanged(this);
        }

        #endregion

        #region Public Methods

        public void Close()
        {
            if (IsActive)
            {
                // Nulling tcpClient is what stops PortMonitor, because its loop checks IsActive on
                // each pass; calling Close again when inactive does nothing.
                tcpClient.Client.Close();
                tcpClient.Close();
                tcpClient = null;

                DoStateChanged();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Wakes every 250 ms and drains whatever bytes the socket has already buffered, passing
        /// them one at a time to ProcessCharacter.
        /// </summary>
        private void PortMonitor()
        {
            while (IsActive)
                try
                {
                    Thread.Sleep(250);

                    // Available is the number of bytes already received, so the Read below does
                    // not wait: 17 waiting bytes give one 17-byte read.
                    int i = tcpClient.Client.Available;

                    if (i > 0)
                    {
                        byte[] data = new byte[i];

                        int count = dataStream.Read(data, 0, i);

                        for (int j = 0; j < count; j++)
                        {
                            // Each byte becomes one char directly, so multi-byte text is not
                            // decoded, and byte 0 becomes the '\0' terminator.
                            ProcessCharacter((char)data[j]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and the loop carries on; it ends only when IsActive
                    // becomes false.
                    Trace.WriteLine(ex.Message);
                }
        }

        /// <summary>
        /// Characters build up until a '\0' arrives. The finished reply drops that terminator, and
        /// success tells SendCommand that it is ready.
        /// </summary>
        private void ProcessCharacter(char c)
        {
            buffer += c;

            if (c == '\0')
            {
                Response = buffer.TrimEnd('\0');

                buffer = string.Empty;
                success = true;
            }
        }

        /// <summary>
        /// Returns true when a terminated reply arrives within TimeOut seconds, leaving it in
        /// Response, and false otherwise. With the default of 2 seconds and 100 ms sleeps, the flag
        /// is checked about 20 times. When the connection is closed, SendData sends nothing, so the
        /// call waits out the full timeout and then returns false.
        /// </summary>
        protected bool SendCommand(string Command, params object[] parameters)
        {
            Response = string.Empty;
            success = false;

            // The inner Format fills the placeholders. The outer one wraps the result in Command
            // and appends '\0', the same terminator that ProcessCharacter looks for in replies.
            SendData(string.Format("<Command>{0}</Command>\0", string.Format(Command, parameters)));

            DateTime endTime = DateTime.Now.AddSeconds(TimeOut);

            while (DateTime.Now <= endTime)
            {
                Thread.Sleep(100);

                if (success) return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing when the connection is closed or when Data is null or empty. Encoding.ASCII
        /// turns any non-ASCII character into '?'.
        /// </summary>
        protected void SendData(string Data)
        {
            if (IsActive)
                if (!string.IsNullOrEmpty(Data))
                {
                    byte[] dataToSend = Encoding.ASCII.GetBytes(Data);

                    dataStream.Write(dataToSend, 0, dataToSend.Length);
                }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Returns an empty document for null or empty text. Malformed text makes LoadXml throw,
        /// and the Get methods do not catch that. Setting XmlResolver to null stops external
        /// entities or DTDs from being fetched.
        /// </summary>
        protected virtual XmlDocument ConvertToXml(string s)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;

            if (!string.IsNullOrEmpty(s)) xmlDoc.LoadXml(s);

            return xmlDoc;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Password goes into the PSW Value attribute as given. The result says only whether a
        /// reply arrived, not what it contained.
        /// </summary>
        public bool StartVNC(string Password)
        {
            return SendCommand(CmdStartVNC, Password);
        }

        public bool StopVNC()
        {
            return SendCommand(CmdStopVNC);
        }

        /// <summary>
        /// Collects the Alias attribute of each //Ok/Alias/Item node, and an Item without that
        /// attribute raises NullReferenceException. Returns an empty array on timeout.
        /// </summary>
        public string[] GetScaleNames()
        {
            List<string> list = new List<string>();

            if (SendCommand(CmdGetScaleNames))
            {
                XmlDocument xmlDoc = ConvertToXml(Response);

                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//Ok/Alias/Item");

                if (xmlNodeList != null)
                    foreach (XmlNode xmlNode in xmlNodeList)
                        list.Add(xmlNode.Attributes["Alias"].Value);
            }

            return list.ToArray();
        }

        /// <summary>
        /// After a reply, the three BSP properties are filled only when exactly one //Ok/BSP node
        /// exists; otherwise they keep their earlier values. On timeout they are reset to empty
        /// strings. The return value is the SendCommand result, not whether a node was found.
        /// </summary>
        public bool GetBSPInfo()
        {
            bool result = SendCommand(CmdGetBSPInfo);

            if (result)
            {
                XmlDocument xmlDoc = ConvertToXml(Response);
                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//Ok/BSP");

                if (xmlNodeList != null && xmlNodeList.Count == 1)
                {
                    XmlNode xmlNode = xmlNodeList[0];

                    foreach (XmlAttribute attr in xmlNode.Attributes)
                    {
                        if (attr.Name == "Code") BSPCode = attr.Value;

                        if (attr.Name == "Date") BSPDate = attr.Value;

                        if (attr.Name == "Version") BSPVersion = attr.Value;
                    }
                }
            }
            else
            {
                BSPCode = string.Empty;
                BSPDate = string.Empty;
                BSPVersion = string.Empty;
            }

            return result;
        }

        public bool GetDiagnostics(string ScaleName)
        {
            Trace.WriteLine(string.Format("GetDiagnostics('{0}')", ScaleName));

            // Null, empty and the one-letter name "S" are turned away before any command is sent.
            // The method returns false and leaves both properties unchanged.
            if (string.IsNullOrEmpty(ScaleName) || ScaleName == "S")
            {
                Trace.WriteLine("Really, dude?");

                return false;
            }

            bool result = SendCommand(CmdGetScaleDiagnostics, ScaleName);

            if (result)
            {
                XmlDocument xmlDoc = ConvertToXml(Response);

                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//Ok/READ/Item");

                if (xmlNodeList != null)
                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        // Fields missing from the reply keep their earlier values. Temperature is
                        // parsed with the invariant culture.
                        if (xmlNode.Attributes["Name"].Value == "serial no.") SerialNumber = xmlNode.Attributes["Value"].Value;

                        if (xmlNode.Attributes["Name"].Value == "Temp C") Temperature = Convert.ToDouble(xmlNode.Attributes["Value"].Value, CultureInfo.InvariantCulture);
                    }

                Trace.WriteLine("Success");
            }
            else
            {
                // On timeout both fields are reset, whereas fields missing from a successful reply
                // keep their values.
                SerialNumber = string.Empty;
                Temperature = 0;
                Trace.WriteLine("Fail");
            }

            return result;
        }

        /// <summary>
        /// Returns the raw Value text of the single //Ok/READ/Item node, or empty on timeout or
        /// when the count is not exactly one. Gross and Units are set from that text read as
        /// "number unit": "12.5 kg" yields Units "kg" and Gross 12.5. On timeout both properties
        /// keep their earlier values.
        /// </summary>
        public string GetGross(string ScaleName)
        {
            string result = string.Empty;

            if (SendCommand(CmdGetGross, ScaleName))
            {
                XmlDocument xmlDoc = ConvertToXml(Response);
                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//Ok/READ/Item");

                if (xmlNodeList != null)
                    if (xmlNodeList.Count == 1)
                    {
                        XmlNode xmlNode = xmlNodeList[0];

                        result = xmlNode.Attributes["Value"].Value;
                    }

                if (string.IsNullOrEmpty(result))
                {
                    Gross = 0;
                    Units = "??";
                }
                else
                {
                    string local = result.Trim();

                    int index = local.IndexOf(' ');

                    // After Trim the first character cannot be a space, so this branch catches
                    // IndexOf returning -1, as for "12.5" with no unit.
                    if (index < 1)
                    {
                        Gross = 0;
                        Units = "??";
                    }
                    else
                    {
                        try
                        {
                            // Takes the text from the space to the end and trims it: for "12.5 kg"
                            // the space is at index 4, and Substring(4, 3) is " kg", which trims
                            // to "kg".
                            Units = local.Substring(index, local.Length - index).Trim();

                            local = local.Substring(0, index).Trim();

                            // Parsed with the invariant culture's number format.
                            Gross = Convert.ToDouble(local, CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            // A non-numeric value such as "abc kg" lands here and gets the same
                            // fallback as a value with no unit.
                            Gross = 0;
                            Units = "??";
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the Value of the first //Ok/READ/Item even when several exist, or empty on
        /// timeout or when there are no items.
        /// </summary>
        public string GetFirmwareVersion(string ScaleName)
        {
            string result = string.Empty;

            if (SendCommand(CmdGetFirmwareVersion, ScaleName))
            {
                XmlDocument xmlDoc = ConvertToXml(Response);

                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("//Ok/READ/Item");

                if (xmlNodeList != null)
                    if (xmlNodeList.Count > 0)
                    {
                        XmlNode xmlNode = xmlNodeList[0];

                        return xmlNode.Attributes["Value"].Value;
                    }
            }

            return result;
        }

        #endregion
    }
}

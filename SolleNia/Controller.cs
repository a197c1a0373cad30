/*
 * Hosts a RemObjects SDK HTTP server and the unattended main form for the process, all through
 * static state. Start activates the server channel, then runs the form's message loop on its own
 * STA thread; Stop tears both down and reaches the form through Invoke on that thread. StartServer
 * builds the channel once and reuses it on later calls, while StopServer disposes it and clears
 * the field so the next start builds a new one.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using RemObjects.SDK;
using RemObjects.SDK.Server;
using SeltaTro;

namespace SolleNia
{
    class Controller
    {
        static private IpHttpServerChannel fServerChannel = null;
        static private RemObjects.SDK.Message binServerMessage;
        static private RemObjects.SDK.Message soapServerMessage;
        private static int _Port = 8095;
        /// <summary>
        /// Assigned by startApplication on the form's own thread; until then Stop has no form to
        /// close.
        /// </summary>
        private static UnattendedForm _MainForm = null;
        public static UnattendedForm MainForm
        {
            get { return Controller._MainForm; }
            set {Controller. _MainForm = value; }
        }
        public static int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        public static void Start() 
        {
            // Each step has its own handler, so a failure starting the server is reported and the
            // form still starts.
            try
            {
                // Start up the Unattended Server
                Trace.WriteLine("Start Unattended Server");
                StartServer();
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Server: {0}", ex.Message));
            }
           
            try
            {
                // Start up the Main Form as a Separate thread
                System.Threading.Thread t = new System.Threading.Thread(startApplication);
                t.Name = "StartApplication";
                // A window's thread is a single-threaded apartment, as Main's [STAThread] makes it.
                t.SetApartmentState(System.Threading.ApartmentState.STA);
                t.Start();
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("Server: {0}", ex.Message));
            }
        }
        private static void startApplication()
        {
            try
            {
                _MainForm = new UnattendedForm();
                System.Windows.Forms.Application.Run(_MainForm);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(ex.Message);
            }
        }
        public static void Stop()
        {
            if (Controller.fServerChannel != null)
            {
                StopServer();
            }
            if (Controller._MainForm != null)
            {
                // The form's thread stops the features (their threads would keep the host's
                // process alive) and disposes the form, which ends Application.Run.
                _MainForm.Invoke(new MethodInvoker(delegate
                {
                    // The finally disposes the form even when StopFeatures throws; Invoke waits
                    // for the delegate and passes such an exception on to the caller of Stop.
                    try
                    {
                        _MainForm.StopFeatures();
                    }
                    finally
                    {
                        _MainForm.Dispose();
                    }
                }));
            }
            
        }

        public static void StartServer()
        {
            if (Controller.fServerChannel == null)
            {
                // and create our server channel
                
                RemObjects.SDK.TypeManager.TypeAssemblies.Add(typeof(Controller).Assembly);

                binServerMessage = new RemObjects.SDK.BinMessage();
                soapServerMessage = new RemObjects.SDK.SoapMessage();

                fServerChannel = new IpHttpServerChannel();
                // The port is read only when the channel is built, so a changed Port takes effect
                // only after StopServer and the next StartServer; it defaults to 8095.
                fServerChannel.Port = Controller.Port;
                fServerChannel.SendCrossOriginHeader = true;

                // Requests are routed by message format: the "bin" dispatcher uses the binary
                // message and the "soap" dispatcher uses the SOAP one.
                fServerChannel.Dispatchers.Add("bin", binServerMessage);
                fServerChannel.Dispatchers.Add("soap", soapServerMessage);
            }

            // Runs on every call, including when the channel already existed.
            fServerChannel.Activate();
        }

        public static void StopServer()
        {
            // Precondition: the channel must exist, or this throws; Stop checks that first.
            fServerChannel.Deactivate();
            fServerChannel.Dispose();
            fServerChannel = null;
        }

    }
}

/*
 * Runs a full-screen, borderless station form that swaps between docked screen controls by
 * operating mode and relays card reads, keyboard entries, signatures and confirmations to a remote
 * scale service over SOAP. One second after construction, tmrStart_Tick builds the screens and
 * then calls Start, which runs StartFeatures and then Connect, in that order. Most service
 * operations follow one pattern: refuse when Processing is set, Ping (which opens a channel on
 * demand), make the call, then Disconnect in a finally block, so a channel normally lives for a
 * single call. The display-updating methods check InvokeRequired and re-post themselves with
 * BeginInvoke. The Mode setter decides which screen is in front.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Diagnostics;

using RemObjects.SDK;
using RemObjects.SDK.Types;

using SeltaTro.Utility;

using Unattended;
using ManagedFramework.Device.IO;
using SolleNia.Hardware;
using SeltaTro;
using SeltaTro.Serial;

namespace SolleNia
{
    public class UnattendedForm : Form
    {
        /// <summary>
        /// The screens the form can show. Undefined is the default value of _Mode. MainMenu has no
        /// case of its own in UpdateDisplay and is handled by its default branch.
        /// </summary>
        public enum OperatingMode
        {
            Undefined,
            MainMenu,
            AlphaKeyboard,
            NumberKeyboard,
            Gallery,
            List,
            Dialog,
            Confirmation,
            Idle,
            CreditCard,
            Signature,
            Scales,
        };

        /// <summary>
        /// Watches the scale's zero state. It is built in the constructor with this form as
        /// InvokeThrough, and StartFeatures starts it only when ZeroStateControl.Enabled is set.
        /// Its ResetScale flag starts false and is set to true each time UpdateDisplay lands in its
        /// main-menu branch.
        /// </summary>
        private SolleNia.Zero_Monitor.ZeroMonitor zeroMonitor1;

        /// <summary>
        /// One screen per operating mode, all docked to fill the form. They stay null until
        /// tmrStart_Tick creates them. UpdateDisplay shows one by bringing it to the front of the
        /// stack rather than by hiding the others.
        /// </summary>
        private ucMain Main;
        private ucKeyboard Keyboard;
        private ucGallery Gallery;
        private ucList PickList;
        private ucMessageBox MsgBox;
        private ucConfirmation Confirmation;
        private ucIdle Idle;
        private ucCreditCard CreditCard;
        private ucSignature Signature;
        private ucScales Scales;

        /// <summary>
        /// Remote service plumbing. Connect creates all three together and Disconnect drops them,
        /// so Connected (a non-null channel) is the test for whether lService may be used.
        /// </summary>
        private IpHttpClientChannel lClientChannel;
        private SoapMessage lMessage;
        private IScaleService lService;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// tmrStart fires once, one second after construction, to build the screens. tmrRestart
        /// checks for a scheduled reboot every five seconds once StartFeatures enables it.
        /// timerGate times how long the gate output stays on.
        /// </summary>
        private System.Windows.Forms.Timer tmrStart;
        private System.Windows.Forms.Timer tmrRestart;
        private System.Windows.Forms.Timer timerGate;

        /// <summary>
        /// This local MethodInvoker shadows the Windows Forms type of the same name. These
        /// delegates carry the argument lists that BeginInvoke needs to re-run a method on the UI
        /// thread.
        /// </summary>
        private delegate void MethodInvoker();
        private delegate void MsgDelegate(string Caption, string Msg);
        private delegate void ConfirmDelegate(DataTable Entries);

        private delegate void AddItemInvoker(string DisplayMember, string ValueMember, DataTable Data);

        /// <summary>
        /// Devices owned by the form: an access card reader, a Magtek credit card reader, and three
        /// TCP servers. StartFeatures names the servers A, B and C and starts them on ports 7001 to
        /// 7003.
        /// </summary>
        private SolleNia.Hardware.CardReader CardReader = new SolleNia.Hardware.CardReader();
        private SeltaTro.Serial.MagtekReader magtek = new SeltaTro.Serial.MagtekReader();
        private TcpServer scaleA = new TcpServer();
        private TcpServer scaleB = new TcpServer();
        private TcpServer scaleC = new TcpServer();

        /// <summary>
        /// Events are wired here, but no device is opened; opening waits for StartFeatures.
        /// Failures while wiring are only logged, so the form still comes up.
        /// </summary>
        public UnattendedForm()
        {
            InitializeComponent();

            try
            {
                CardReader.OnCardScanned +=new SolleNia.Hardware.CardReader.CardScanned(CardReader_OnCardScanned);

                magtek.OnStateChanged += new SeltaTro.Serial.MagtekReader.ReaderStateChanged(magtek_OnStateChanged);
                magtek.OnCardScanned +=new SeltaTro.Serial.MagtekReader.CardScanned(magtek_OnCardScanned);
                magtek.OnFailedRead += new SeltaTro.Serial.MagtekReader.CardScanned(magtek_OnFailedRead);

                zeroMonitor1 = new SolleNia.Zero_Monitor.ZeroMonitor();
                zeroMonitor1.InvokeThrough = this;
                zeroMonitor1.ResetScale = false;
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Ignored unless the credit card screen is showing. Otherwise it only changes that
        /// screen's caption so the customer tries again.
        /// </summary>
        void magtek_OnFailedRead(object sender)
        {
            if (Mode != OperatingMode.CreditCard)
            {
                Trace.WriteLine("Magtek failed in wrong mode?");
                return;
            }

            Trace.WriteLine("Magtek failed");

            CreditCard.Caption = "CARD READ FAILED.\r\nTRY AGAIN.";
        }

        /// <summary>
        /// Sends the three tracks the reader captured to the service, together with this station's
        /// name. The Mode check drops swipes made outside the credit card screen. The Processing
        /// guard stops a second call while one is in flight. An unreachable service switches to the
        /// idle screen with an offline caption. The finally block clears Processing and drops the
        /// channel whether the call worked or threw.
        /// </summary>
        void magtek_OnCardScanned(object sender)
        {
            if (Mode != OperatingMode.CreditCard)
            {
                Trace.WriteLine("Card scanned in wrong mode?");
                return;
            }

            if (this.Processing)
            {
                Trace.WriteLine("Oh no!");
                MessageBox.Show("Busy!");
                return;
            }
            try
            {
                Processing = true;

                Trace.WriteLine("Completing");
                if (this.Ping())
                {
                    Trace.WriteLine("Credit card tracks read");

                    lService.CreditCard(magtek.Track1, magtek.Track2, magtek.Track3, Station);
                }
                else
                {
                    Mode = OperatingMode.Idle;
                    Idle.Caption = "SYSTEM OFFLINE";
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
            finally
            {
                Processing = false;

                Disconnect();
            }
        }

        /// <summary>
        /// While the card screen is up, a present card prompts the customer to remove it; any other
        /// state is only logged.
        /// </summary>
        void magtek_OnStateChanged(object sender, SeltaTro.Serial.MagtekReader.ReaderState State)
        {
            if (Mode != OperatingMode.CreditCard)
            {
                Trace.WriteLine("State changed in wrong mode");
                return;
            }

            if (State == SeltaTro.Serial.MagtekReader.ReaderState.CARDPRESENT)
            {
                Trace.WriteLine("Card inserted");

                CreditCard.Caption = "REMOVE CARD.";
            }
            else
            {
                Trace.WriteLine("Card removed");
            }
        }

        /// <summary>
        /// Forwards the reader's site and access codes, cast to int, through SendCard.
        /// </summary>
        void CardReader_OnCardScanned(object sender)
        {
            SendCard((int)CardReader.SiteCode, (int)CardReader.AccessCode);
        }

        void CreditCard_OnCancel()
        {
            this.ResetStation();
        }

        /// <summary>
        /// Follows the same guard, ping, call and disconnect sequence as the credit card path, but
        /// reports an access card's site and access codes for this Station. A call that arrives
        /// while busy gets a modal "Busy!" box and is dropped, not queued.
        /// </summary>
        public void SendCard(int SiteCode, int AccessCode)
        {
            if (this.Processing)
            {
                Trace.WriteLine("Oh no!");
                MessageBox.Show("Busy!");
                return;
            }
            try
            {
                Processing = true;

                Trace.WriteLine("Completing");
                if (this.Ping())
                {
                    Trace.WriteLine(string.Format("Site Code {0}, Access Card {1}", SiteCode, AccessCode));

                    lService.CardScanned(SiteCode, AccessCode, Station);
                }
                else
                {
                    Mode = OperatingMode.Idle;
                    Idle.Caption = "SYSTEM OFFLINE";
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
            finally
            {
                Processing = false;

                Disconnect();
            }
        }

        /// <summary>
        /// The fields are cleared before the channel is disposed, so Connected reads false from
        /// here on even if Dispose throws; that exception is only logged. lMessage is disposed, but
        /// the field keeps its reference until the next Connect replaces it.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                IpHttpClientChannel tmp = lClientChannel;

                lClientChannel = null;
                lService = null;

                if (tmp != null)
                {
                    tmp.Dispose();
                    tmp = null;
                }

                if (lMessage != null)
                {
                    lMessage.Dispose();
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }            
        }

        /// <summary>
        /// Does nothing when a channel already exists, when Port is not positive, or when Host is
        /// empty, so callers must set Host and Port first.
        /// </summary>
        public void Connect()
        {
            try
            {
                if (lClientChannel == null && Port > 0 && !String.IsNullOrEmpty(Host))
                {
                    Trace.WriteLine(string.Format("Connect to {0}:{1}", Host, Port));

                    lClientChannel = new IpHttpClientChannel();
                    lMessage = new SoapMessage();

                    lClientChannel.TargetUrl = string.Format("http://{0}:{1}/soap", Host, Port);

                    lService = CoScaleService.Create(lMessage, lClientChannel);

                    Trace.WriteLine("Connected");

                    // Each Connect that creates a channel also sets AllowIdle again.
                    EnableIdle();
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        public bool Connected
        {
            get { return (lClientChannel != null); }
        }

        /// <summary>
        /// Works only on the UI thread. Calls from other threads re-post themselves and return at
        /// once, so the screen change happens later. MainMenu, and any mode without a case, falls
        /// into default; Undefined leaves the screen as it is.
        /// </summary>
        private void UpdateDisplay()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateDisplay));
                return;
            }

            try
            {
                Trace.WriteLine(string.Format("Setting Mode {0}", this.Mode));

                switch (Mode)
                {
                    case OperatingMode.List:
                        PickList.BringToFront();
                        break;
                    case OperatingMode.Gallery:
                        Gallery.BringToFront();
                        break;
                    case OperatingMode.AlphaKeyboard:
                        // Entering a keyboard mode clears the previous entry and picks the layout.
                        // Because the Mode setter ignores repeated values, setting AlphaKeyboard
                        // while already in AlphaKeyboard does not clear the entry.
                        Keyboard.Entry = String.Empty;
                        Keyboard.Mode = ucKeyboard.KeyboardMode.Qwerty;
                        Keyboard.BringToFront();
                        Keyboard.FocusEditor();
                        break;
                    case OperatingMode.NumberKeyboard:
                        Keyboard.Entry = String.Empty;
                        Keyboard.Mode = ucKeyboard.KeyboardMode.Numeric;
                        Keyboard.BringToFront();
                        Keyboard.FocusEditor();
                        break;
                    case OperatingMode.Dialog:
                        MsgBox.BringToFront();
                        break;
                    case OperatingMode.Confirmation:
                        Confirmation.BringToFront();
                        break;
                    case OperatingMode.Idle:
                        Idle.BringToFront();
                        break;
                    case OperatingMode.CreditCard:
                        // The prompt is reset on each entry to this mode, because the Magtek
                        // handlers overwrite it with failure and removal messages.
                        CreditCard.Caption = "INSERT CREDIT CARD.";
                        CreditCard.BringToFront();
                        break;
                    case OperatingMode.Signature:
                        // Each entry to the signature screen starts from a blank pad.
                        Signature.Clear();
                        Signature.BringToFront();
                        break;
                    case OperatingMode.Scales:
                        Scales.BringToFront();
                        break;
                    case OperatingMode.Undefined:
                        break;
                    default:                        
                        Main.BringToFront();
                        Main.ResetLight();

                        // Returning to the main menu pulses the gate output, except during
                        // ResetStation, which sets Resetting to skip the pulse. The zero monitor
                        // is told to reset the scale in either case.
                        if (!Resetting) 
                        {
                            TriggerGate();
                        }

                        zeroMonitor1.ResetScale = true;
                        break;
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Reads the output name and pulse length from the Gate section; an empty name (the
        /// default) disables the pulse. The time is in seconds, default 2, and becomes the one-shot
        /// timer interval in milliseconds: a setting of 1.5 gives 1500.
        /// </summary>
        private void TriggerGate()
        {
            try
            {
                string Output = LocalSettings.ReadString("Gate", "Output", string.Empty);
                double Time = LocalSettings.ReadDouble("Gate", "Time", 2);

                if (!string.IsNullOrEmpty(Output))
                {
                    IOManager.SetOutput(Output, true);

                    timerGate.Interval = (int)(Time * 1000);
                    timerGate.Enabled = true;
                }
            }
            catch (System.Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Disables itself first so the pulse ends after one tick, then switches the output off.
        /// The output name is read again from settings rather than remembered from TriggerGate.
        /// </summary>
        private void timerGate_Tick(object sender, EventArgs e)
        {
            try
            {
                timerGate.Enabled = false;

                string Output = LocalSettings.ReadString("Gate", "Output", string.Empty);

                IOManager.SetOutput(Output, false);
            }
            catch (System.Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// The integer is cast straight to KeyboardMode, so callers must pass that enum's numeric
        /// values.
        /// </summary>
        public void SelectKeyboard(int Mode)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { SelectKeyboard(Mode); }));
                return;
            }

            Keyboard.Mode = (ucKeyboard.KeyboardMode)Mode;
        }

        public void LoadCustomKeyboard(string Filename)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { LoadCustomKeyboard(Filename); }));
                return;
            }

            Keyboard.LoadCustomKeyboard(Filename);
        }

        /// <summary>
        /// Set for the length of one service operation, so that CompleteStep, SendCard,
        /// SaveSignature and the Magtek scan handler refuse to start another. Each of them clears
        /// it in its finally block.
        /// </summary>
        private bool Processing;

        /// <summary>
        /// Called from tmrStart_Tick after the screens exist. DoEvents lets queued window messages,
        /// such as painting the newly added screens, run before the service connection is
        /// attempted.
        /// </summary>
        private void Start()
        {
            Trace.WriteLine("Starting");

            this.Entry = String.Empty;
            StartFeatures();
            
            Application.DoEvents();

            this.Connect();
        }

        /// <summary>
        /// The rates of the admin panels' baud lists, in their order: the panels save the index.
        /// </summary>
        public static readonly int[] BaudRates = { 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };

        /// <summary>
        /// Starts the power-state executable with the reboot argument and returns without waiting;
        /// tmrRestart_Tick calls it.
        /// </summary>
        public static void Reboot()
        {
            Process.Start(@"\Windows\SetPowerState.exe", "reboot");
        }

        /// <summary>
        /// Brings up the devices and timers. Scales.Start runs outside any try, so an exception
        /// from it escapes to tmrStart_Tick and skips everything after it. Each later feature has
        /// its own try, so a failing device is logged and the rest still start.
        /// </summary>
        public void StartFeatures()
        {
            this.Scales.Start();

            try
            {
                this.Main.Start();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                scaleA.Name = "A";
                scaleA.Port = 7001;
                scaleA.Start();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                scaleB.Name = "B";
                scaleB.Port = 7002;
                scaleB.Start();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                scaleC.Name = "C";
                scaleC.Port = 7003;
                scaleC.Start();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                // Magtek settings: Mode 0 (the default) means a serial port, and any other value
                // means TCP. Port defaults to 3, Parity to 0 and Bits to 1; these values are cast
                // straight to the serial library's enums.
                if (LocalSettings.ReadInt("Magtek", "Mode", 0) == 0)
                {
                    magtek.Mode = SeltaTro.Serial.UniPort.PortMode.COM;
                    magtek.Port = LocalSettings.ReadInt("Magtek", "Port", 3);
                    magtek.Parity = (SeltaTro.Serial.Parity)LocalSettings.ReadInt("Magtek", "Parity", 0);
                    magtek.DataBits = (SeltaTro.Serial.UniPort.DataWidth)LocalSettings.ReadInt("Magtek", "Bits", 1);

                    // Baud is stored as an index into BaudRates; the default index 5 gives 9600.
                    // The switch maps the rate to the library's enum, and 9600 has no case of its
                    // own, so default sets it. An index outside 0 to 9 throws, which the catch
                    // below logs, and the reader is left unopened.
                    int Baud = BaudRates[LocalSettings.ReadInt("Magtek", "Baud", 5)];
                    switch (Baud)
                    {
                        case 300:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br300;
                            break;
                        case 600:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br600;
                            break;
                        case 1200:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br1200;
                            break;
                        case 2400:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br2400;
                            break;
                        case 4800:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br4800;
                            break;
                        case 19200:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br19200;
                            break;
                        case 38400:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br38400;
                            break;
                        case 57600:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br57600;
                            break;
                        case 115200:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br115200;
                            break;
                        default:
                            magtek.Baud = SeltaTro.Serial.UniPort.BaudRate.br9600;
                            break;
                    }

                    // A port of 0 or less leaves the reader configured but closed.
                    if (magtek.Port > 0)
                    {
                        Trace.WriteLine(string.Format("Magtek Reader on Port {0}", magtek.Port));

                        magtek.Open();
                    }
                }
                else
                {
                    magtek.Mode = UniPort.PortMode.TCP;
                    magtek.Host = LocalSettings.ReadString("Magtek", "Host", string.Empty);
                    magtek.Port = LocalSettings.ReadInt("Magtek", "Port", 3);

                    // In TCP mode, Port is the remote port, still defaulting to 3. Both a host and
                    // a positive port are needed before the reader is opened.
                    if (magtek.Port > 0 && !String.IsNullOrEmpty(magtek.Host))
                    {
                        Trace.WriteLine(string.Format("Magtek Reader on {0}:{1}", magtek.Host, magtek.Port));

                        magtek.Open();
                    }
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                // Format 0 (the default) selects the Chinese model, and any other value selects
                // HID. The connection settings then follow the same rules as the Magtek reader,
                // read from the CardReader section.
                if (LocalSettings.ReadInt("CardReader", "Format", 0) == 0)
                {
                    CardReader.Model = SolleNia.Hardware.CardReaderModel.Chinese;
                }
                else
                {
                    CardReader.Model = SolleNia.Hardware.CardReaderModel.HID;
                }

                if (LocalSettings.ReadInt("CardReader", "Mode", 0) == 0)
                {
                    CardReader.Mode = UniPort.PortMode.COM;
                    CardReader.Port = LocalSettings.ReadInt("CardReader", "Port", 3);
                    CardReader.Parity = (SeltaTro.Serial.Parity)LocalSettings.ReadInt("CardReader", "Parity", 0);
                    CardReader.DataBits = (SeltaTro.Serial.UniPort.DataWidth)LocalSettings.ReadInt("CardReader", "Bits", 1);

                    int Baud = BaudRates[LocalSettings.ReadInt("CardReader", "Baud", 5)];
                    switch (Baud)
                    {
                        case 300:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br300;
                            break;
                        case 600:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br600;
                            break;
                        case 1200:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br1200;
                            break;
                        case 2400:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br2400;
                            break;
                        case 4800:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br4800;
                            break;
                        case 19200:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br19200;
                            break;
                        case 38400:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br38400;
                            break;
                        case 57600:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br57600;
                            break;
                        case 115200:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br115200;
                            break;
                        default:
                            CardReader.Baud = SeltaTro.Serial.UniPort.BaudRate.br9600;
                            break;
                    }

                    if (CardReader.Port > 0)
                    {
                        CardReader.Open();
                    }
                }
                else
                {
                    CardReader.Mode = UniPort.PortMode.TCP;
                    CardReader.Host = LocalSettings.ReadString("CardReader", "Host", string.Empty);
                    CardReader.Port = LocalSettings.ReadInt("CardReader", "Port", 3);

                    if (CardReader.Port > 0 && !String.IsNullOrEmpty(CardReader.Host))
                    {
                        CardReader.Open();
                    }
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                // The scheduled-reboot check starts only here, once the features are up;
                // StopFeatures disables it again.
                tmrRestart.Enabled = true;
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                if (SolleNia.Admin.ZeroStateControl.Enabled)
                {
                    zeroMonitor1.Start();
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Shuts down what StartFeatures started. As there, Scales.Stop is unguarded, so an
        /// exception from it skips the rest. Each later shutdown step has its own try.
        /// </summary>
        public void StopFeatures()
        {
            this.Scales.Stop();
            
            try
            {
                this.tmrRestart.Enabled = false;
                this.Main.Stop();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {                
                scaleA.Stop();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {                
                scaleB.Stop();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                scaleC.Stop();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                CardReader.Close();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                magtek.Close();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }

            try
            {
                zeroMonitor1.Stop();
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Runs once: the timer disables itself first, so the DoEvents call inside Start cannot
        /// dispatch a second tick. Each screen is added docked to fill and visible, so they
        /// overlap, and the one last brought to front is what shows. Main is raised at the end. Any
        /// exception is shown in a message box, and Start is then skipped.
        /// </summary>
        private void tmrStart_Tick(object sender, EventArgs e)
        {
            try
            {
                this.tmrStart.Enabled = false;

                // Create Main

                Main = new ucMain();

                this.Controls.Add(Main);
                Main.Parent = this;
                Main.Dock = DockStyle.Fill;
                Main.Visible = true;

                // Create Keyboard

                Keyboard = new ucKeyboard();

                this.Controls.Add(Keyboard);
                Keyboard.Parent = this;
                Keyboard.Dock = DockStyle.Fill;
                Keyboard.Visible = true;
                Keyboard.OnCancel +=new ucKeyboard.KeyPressDelegate(Keyboard_OnCancel);
                Keyboard.OnEnter += new ucKeyboard.KeyPressDelegate(Keyboard_OnEnter);

                // Create Gallery

                Gallery = new ucGallery();

                this.Controls.Add(Gallery);
                Gallery.Parent = this;
                Gallery.Dock = DockStyle.Fill;
                Gallery.Visible = true;

                // Create Pick List

                PickList = new ucList();

                this.Controls.Add(PickList);
                PickList.Parent = this;
                PickList.Dock = DockStyle.Fill;
                PickList.Visible = true;

                // Create Dialog

                MsgBox = new ucMessageBox();

                this.Controls.Add(MsgBox);
                MsgBox.Parent = this;
                MsgBox.Dock = DockStyle.Fill;
                MsgBox.Visible = true;

                // Create Confirmation

                Confirmation = new ucConfirmation();

                this.Controls.Add(Confirmation);
                Confirmation.Parent = this;
                Confirmation.Dock = DockStyle.Fill;
                Confirmation.Visible = true;

                // Create Idle

                Idle = new ucIdle();

                this.Controls.Add(Idle);
                Idle.Parent = this;
                Idle.Dock = DockStyle.Fill;
                Idle.Visible = true;

                // Create Credit Card

                CreditCard = new ucCreditCard();

                this.Controls.Add(CreditCard);
                CreditCard.Parent = this;
                CreditCard.Dock = DockStyle.Fill;
                CreditCard.Visible = true;
                CreditCard.OnCancel += new ucCreditCard.CreditCardDelegate(CreditCard_OnCancel);

                // Create Signature

                Signature = new ucSignature();

                this.Controls.Add(Signature);
                Signature.Parent = this;
                Signature.Dock = DockStyle.Fill;
                Signature.Visible = true;

                // Create Scales

                Scales = new ucScales();

                this.Controls.Add(Scales);
                Scales.Parent = this;
                Scales.Dock = DockStyle.Fill;
                Scales.Visible = true;

                Main.BringToFront();

                Start();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
        }

        private void Scales_OnButtonClick()
        {
            
        }

        /// <summary>
        /// Enter on the keyboard screen submits whatever was typed as the current step's value.
        /// </summary>
        void Keyboard_OnEnter(object sender)
        {
            CompleteStep(Keyboard.Entry);
        }

        void Keyboard_OnCancel(object sender)
        {
            ResetStation();
        }

        /// <summary>
        /// True only while ResetStation runs; UpdateDisplay reads it to skip the gate pulse.
        /// </summary>
        private bool Resetting;

        /// <summary>
        /// Switches to the main menu before telling the service, so the screen resets even when the
        /// service is offline; Ping then fails and only the local reset happens. The Mode change
        /// runs UpdateDisplay while Resetting is set. The pulse is skipped when that update runs
        /// inline, which happens when ResetStation is called on the UI thread. Errors here appear
        /// in a message box, not only in the trace.
        /// </summary>
        public void ResetStation()
        {
            Resetting = true;
            
            try
            {
                Trace.WriteLine("Resetting");

                this.Entry = String.Empty;
                this.Mode = OperatingMode.MainMenu;

                if (this.Ping())
                {
                    lService.ResetStation(Station);
                }
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message);
            }
            finally
            {
                Resetting = false;
                
                Disconnect();
            }
        }

        /// <summary>
        /// Every close request is cancelled, so the station screen stays open.
        /// </summary>
        private void UnattendedForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Opens a channel on demand. When none exists, it calls Connect and, if that produced a
        /// channel, recurses once; the second call takes the connected branch and asks the service.
        /// Without Host and Port, or on any exception, it returns false, which callers treat as
        /// offline. A successful Ping leaves the channel open for the caller's next call.
        /// </summary>
        public bool Ping()
        {
            try
            {
                if (Connected)
                {
                    return lService.Ping();
                }
                else
                {
                    Connect();

                    if (Connected)
                    {
                        return Ping();
                    }
                }

                return false;
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());

                return false;
            }
        }

        public void SaveSignature(Bitmap Image)
        {
            if (this.Processing)
            {
                Trace.WriteLine("Oh no!");
                MessageBox.Show("Busy!");
                return;
            }
            try
            {
                Processing = true;

                if (this.Ping())
                {
                    Trace.WriteLine("Save Image");

                    // The bitmap is encoded as JPEG into the SDK's Binary stream, starting from
                    // position 0. The logged b.Length is the encoded size that is sent with the
                    // station name.
                    using (Binary b = new Binary())
                    {
                        b.Seek(0, System.IO.SeekOrigin.Begin);

                        Image.Save(b, System.Drawing.Imaging.ImageFormat.Jpeg);

                        Trace.WriteLine(string.Format("Signature size {0} bytes", b.Length));

                        lService.SaveSignature(Station, b);
                    }
                }
                else
                {
                    Mode = OperatingMode.Idle;
                    Idle.Caption = "SYSTEM OFFLINE";
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
            finally
            {
                Processing = false;

                Disconnect();
            }
        }

        /// <summary>
        /// Stores the value in Entry before pinging, so the entry is kept locally even when the
        /// service is offline and the idle screen takes over.
        /// </summary>
        public void CompleteStep(string Value)
        {
            if (this.Processing)
            {
                Trace.WriteLine("Oh no!");
                MessageBox.Show("Busy!");
                return;
            }
            try
            {
                Processing = true;

                Trace.WriteLine("Completing");

                this.Entry = Value;

                if (this.Ping())
                {
                    Trace.WriteLine("Entry: " + Value);
                    lService.CompleteStep(Station, Value);
                }
                else
                {
                    Mode = OperatingMode.Idle;
                    Idle.Caption = "SYSTEM OFFLINE";
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
            finally
            {
                Processing = false;

                Disconnect();
            }
        }

        /// <summary>
        /// Empties the item lists of the menu, gallery and pick list screens together, on the UI
        /// thread.
        /// </summary>
        public void ClearItems()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(ClearItems));
                return;
            }

            Main.ClearItems();
            Gallery.ClearItems();
            PickList.ClearItems();
        }

        /// <summary>
        /// Pushes the stored Entry back into the keyboard editor. Gallery, List and every other
        /// mode leave their screens unchanged.
        /// </summary>
        public void SetEntry()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(SetEntry));
                return;
            }

            switch (Mode)
            {
                case OperatingMode.AlphaKeyboard:
                case OperatingMode.NumberKeyboard:
                    Keyboard.Entry = Entry;
                    break;
                case OperatingMode.Gallery:
                case OperatingMode.List:
                    break;
            }
        }

        /// <summary>
        /// Routes Caption to the screen that the current mode shows. Signature, Confirmation,
        /// MainMenu and Undefined have no caption target, so for them the value is only stored.
        /// </summary>
        public void UpdateCaption()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(UpdateCaption));
                return;
            }

            switch (Mode)
            {
                case OperatingMode.AlphaKeyboard:
                case OperatingMode.NumberKeyboard:
                    Keyboard.Caption = Caption;
                    break;
                case OperatingMode.Gallery:
                    Gallery.Caption = Caption;
                    break;
                case OperatingMode.List:
                    PickList.Caption = Caption;
                    break;
                case OperatingMode.Dialog:
                    MsgBox.Caption = Caption;
                    break;
                case OperatingMode.Idle:
                    Idle.Caption = Caption;
                    break;
                case OperatingMode.CreditCard:
                    CreditCard.Caption = Caption;
                    break;
                case OperatingMode.Signature:
                    break;
                case OperatingMode.Scales:
                    Scales.Caption = Caption;
                    break;
            }
        }

        private string _Caption;

        /// <summary>
        /// Setting it refreshes the visible screen each time, even when the text is unchanged.
        /// </summary>
        public string Caption
        {
            get { return _Caption; }
            set 
            {
                _Caption = value;

                UpdateCaption();
            }
        }

        /// <summary>
        /// Only the main menu accepts single items; in any other mode the item is dropped.
        /// </summary>
        public void AddItem(string Caption, string Entry, Image Icon)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new MethodInvoker(delegate { AddItem(Caption, Entry, Icon); }));
                return;
            }

            switch (Mode)
            {
                case OperatingMode.MainMenu:
                    Main.AddItem(Caption, Entry, Icon);
                    break;
                case OperatingMode.AlphaKeyboard:
                case OperatingMode.NumberKeyboard:
                case OperatingMode.Gallery:
                case OperatingMode.List:
                    break;
            }
        }

        /// <summary>
        /// When called from another thread, the table is copied before posting, so the screen binds
        /// to its own copy and the caller may change the original afterwards. Both keyboard modes
        /// and List fill PickList. Confirmation, Idle and the remaining modes ignore the items.
        /// </summary>
        public void AddItems(string DisplayMember, string ValueMember, DataTable Data)
        {
            if (this.InvokeRequired)
            {
                AddItemInvoker Inv = new AddItemInvoker(AddItems);
                this.BeginInvoke(Inv, new object[] { DisplayMember, ValueMember, Data.Copy() });
                return;
            }

            Trace.WriteLine(Mode.ToString());

            switch (Mode)
            {
                case OperatingMode.MainMenu:
                    Main.AddItems(DisplayMember, ValueMember, Data);
                    break;
                case OperatingMode.Gallery:
                    Gallery.AddItems(DisplayMember, ValueMember, Data);
                    break;
                case OperatingMode.Dialog:
                    MsgBox.AddItems(DisplayMember, ValueMember, Data);
                    break;
                case OperatingMode.AlphaKeyboard:
                case OperatingMode.NumberKeyboard:
                case OperatingMode.List:
                    PickList.AddItems(DisplayMember, ValueMember, Data);
                    break;
            }
        }

        /// <summary>
        /// Switches to the dialog screen and then fills it. If the dialog is already showing, the
        /// Mode setter does nothing and only the texts change.
        /// </summary>
        public void ShowMessage(string Caption, string Msg)
        {
            if (this.InvokeRequired)
            {
                MsgDelegate Inv = new MsgDelegate(ShowMessage);
                this.BeginInvoke(Inv, new object[] { Caption, Msg });
                return;
            }

            Mode = OperatingMode.Dialog;
            
            MsgBox.Caption = Caption;
            MsgBox.Text = Msg;
        }

        /// <summary>
        /// Unlike AddItems, the table is posted as it is, so the confirmation screen binds to the
        /// caller's own instance.
        /// </summary>
        public void ConfirmEntries(DataTable Entries)
        {
            if (this.InvokeRequired)
            {
                ConfirmDelegate Inv = new ConfirmDelegate(ConfirmEntries);
                this.BeginInvoke(Inv, new object[] { Entries });
                return;
            }

            Mode = OperatingMode.Confirmation;

            Confirmation.DataSource = Entries;
        }

        /// <summary>
        /// Reports the confirmation to the service without a Processing guard. If Ping fails,
        /// nothing is sent and the screen does not change. Errors are shown in a message box, and
        /// the channel is dropped only when Ping succeeded.
        /// </summary>
        public void Confirmed()
        {
            if (this.Ping())
            {
                try
                {
                    this.lService.ConfirmSuccess(Station);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    Disconnect();
                }
            }
        }

        private void UnattendedForm_Resize(object sender, EventArgs e)
        {
            Trace.WriteLine(string.Format("{0}x{1}", this.Width, this.Height));
        }

        private void UnattendedForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Physical keys reach the on-screen keyboard only while a keyboard mode is active;
            // KeyUp is passed to ProcessSpecialKey and KeyPress to ProcessKey.
            if (Mode == OperatingMode.AlphaKeyboard || Mode == OperatingMode.NumberKeyboard)
            {
                Keyboard.ProcessSpecialKey(e);
            }
        }

        private void UnattendedForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (Mode == OperatingMode.AlphaKeyboard || Mode == OperatingMode.NumberKeyboard)
            {
                Keyboard.ProcessKey(e);
            }
        }

        /// <summary>
        /// Clears AllowIdle and forces the main menu. EnableIdle, which Connect also calls whenever
        /// it creates a channel, sets the flag back.
        /// </summary>
        public void DisableIdle()
        {
            AllowIdle = false;
            Mode = OperatingMode.MainMenu;
        }

        public void EnableIdle()
        {
            AllowIdle = true;
        }

        /// <summary>
        /// Host and Port select the endpoint that Connect uses. Station is sent with the card,
        /// step, signature, reset and confirmation calls.
        /// </summary>
        public string Host { get; set; }
        public int Port { get; set; }

        public string Station { get; set; }

        private string _Entry;

        public string Entry
        {
            get { return _Entry; }
            set { _Entry = value; }
        }

        /// <summary>
        /// Starts as Undefined, the enum's zero value. The setter redraws only on an actual change,
        /// so assigning the current mode again neither refreshes the screen nor clears keyboard
        /// input.
        /// </summary>
        private OperatingMode _Mode;

        public OperatingMode Mode
        {
            get { return _Mode; }
            set 
            {
                if (_Mode != value)
                {
                    _Mode = value;
                    UpdateDisplay();
                }
            }
        }

        private bool AllowIdle;

        /// <summary>
        /// Runs every five seconds once enabled. Restart/Enabled defaults to false, so nothing
        /// happens unless it is set.
        /// </summary>
        private void tmrRestart_Tick(object sender, EventArgs e)
        {
            try
            {
                if (LocalSettings.ReadBool("Restart", "Enabled", false))
                {
                    DateTime Now = DateTime.Now;

                    int Hour = LocalSettings.ReadInt("Restart", "Hour", 21);
                    int Minute = LocalSettings.ReadInt("Restart", "Minute", 0);

                    // The match is on hour and minute only. With the default 21 and 0, any tick
                    // from 21:00:00 to 21:00:59 calls Reboot, and later ticks in that minute call
                    // it again if the device has not yet restarted.
                    if (Now.Hour == Hour && Now.Minute == Minute)
                    {
                        Reboot();
                    }
                }
            }
            catch (Exception x)
            {
                Trace.WriteLine(x.ToString());
            }
        }

        /// <summary>
        /// Disposes only the designer container; the devices are closed by StopFeatures.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. tmrStart starts enabled with a one-second interval, which is what
        /// triggers tmrStart_Tick. The timerGate interval of 5000 is overwritten by TriggerGate
        /// before each use. The form is borderless, has no control box, opens maximized, and routes
        /// close, key and resize events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tmrStart = new System.Windows.Forms.Timer();
            this.tmrRestart = new System.Windows.Forms.Timer();
            this.timerGate = new System.Windows.Forms.Timer();
            this.SuspendLayout();
            // 
            // tmrStart
            // 
            this.tmrStart.Enabled = true;
            this.tmrStart.Interval = 1000;
            this.tmrStart.Tick += new System.EventHandler(this.tmrStart_Tick);
            // 
            // tmrRestart
            // 
            this.tmrRestart.Interval = 5000;
            this.tmrRestart.Tick += new System.EventHandler(this.tmrRestart_Tick);
            // 
            // timerGate
            // 
            this.timerGate.Interval = 5000;
            this.timerGate.Tick += new System.EventHandler(this.timerGate_Tick);
            // 
            // UnattendedForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "UnattendedForm";
            this.Text = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.UnattendedForm_Closing);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.UnattendedForm_KeyPress);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.UnattendedForm_KeyUp);
            this.Resize += new System.EventHandler(this.UnattendedForm_Resize);
            this.ResumeLayout(false);
        }
    }
}

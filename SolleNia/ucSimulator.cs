/*
 * Reads weight frames from a serial or TCP port and shows the latest weight. Received characters
 * gather in data until a carriage return, when ProcessData parses the line in the layout chosen by
 * the ScalePort Format setting and updates Weight, Units and Motion, plus Polarity and Status for
 * one layout. A timer refreshes the label and also acts as a watchdog. Every received character
 * pushes a deadline five seconds ahead, and a tick past the deadline closes an open port or
 * reopens a closed one.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using SeltaTro.Serial;
using SeltaTro.Utility;
using SeltaTro;

using CbScale;

namespace SolleNia
{
    public partial class ucSimulator : UserControl
    {
        private String data = String.Empty;

        private char _Polarity = ' ';

        public char Polarity
        {
            get { return _Polarity; }
        }

        

        private bool _Motion;

        public bool Motion
        {
            get { return _Motion; }
            set
            {
                if (value != _Motion)
                {
                    _Motion = value;
                }
            }
        }

        private char _Status = ' ';

        public char Status
        {
            get { return _Status; }
        }


        public String Units { get; set; }

        private double _Weight;

        public double Weight
        {
            get { return _Weight; }
        }



        public ucSimulator()
        {
            InitializeComponent();
            // The port and its handler are created only here, while Start and Stop only open or
            // close the port and switch the timer, so repeating them adds no further handlers.
            port = new UniPort();
            port.OnCharacterReceived+=new UniPort.CharacterReceivedHandler(port_OnCharacterReceived);
        }

        public void Start()
        {
            // Overrides the designer interval of 250, so the label and the watchdog are checked
            // once a second.
            WatchDogTimer.Interval = 1000;
            WatchDogTimer.Enabled = true;

            OpenPort();
        }

        public void Stop()
        {
            WatchDogTimer.Enabled = false;
            port.Close();
        }

        void WatchDog_Tick(object sender, EventArgs e)
        {
            try
            {
                // The "00" format rounds to a whole number of at least two digits: with Units
                // "lb", 5 shows "05 lb" and 1234.6 shows "1235 lb".
                label3D1.Text = string.Format("{0:00} {1}", Weight, Units);

                // While the line is silent, the first overdue tick closes the port and renews the
                // deadline, so the next attempt, a reopen, comes about five seconds later. This
                // cycle repeats until characters arrive again.
                if (DateTime.Now > WatchDog)
                {
                    if (port.IsOpen)
                    {
                        ClosePort();
                    }
                    else
                    {
                        OpenPort();
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        void port_OnCharacterReceived(char c)
        {
            PetTheDog();
            
            //ignore these characters
            if(c==2 || c =='\n')
            {
                // Character 2 and a line feed both discard any partial line, so only the text
                // after the last of them, up to the carriage return, is parsed.
                data = string.Empty;
                return;
            }

            if (c == '\r')
            {
                ProcessData();
                return;
            }

            data = data + c;

        }

        private void ProcessData()
        {
            // Format 0, which is also the default when the setting is absent, selects the fixed
            // 11-character layout; any other value selects the extended layout.
            if(LocalSettings.ReadInt("ScalePort", "Format", 0)==0)
            {
                ProcessZendalia();
            }
            else
            {
                ProcessExtended();
            }

            data = string.Empty;
        }

        private void ProcessExtended()
        {
            
            try
            {
                //check to ensure we've got enough
                //data to work with- 28 characters
                //is the minimum
                if (data.Length < 28)
                {
                    return;
                }


                //this checks for polarity and mass units 
                // -    0000000.0 x  lb    *    G

                //get the mass units:

                Units = data.Substring(21, 2);

                // Characters 1 through 9 hold the number, parsed with the invariant culture so a
                // period is the decimal separator. Units has already been taken from characters 21
                // and 22 at this point, so a parse failure is traced but leaves the previous
                // weight and motion in place.
                string tmp = data.Substring(1, 9).Trim();
                double val = Convert.ToDouble(tmp, CultureInfo.InvariantCulture);


                byte s = (byte)data[25];
                // This reads bit value 2 of the character at index 25, and Motion is true when
                // that bit is clear: 'B' (0x42) gives false and 'A' (0x41) gives true.
                int motion = s & 2;

                Motion = (motion == 0);

                _Weight = val;

            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}:{1} '{2}'", port.Host,port.Port, ex.Message));
            }
        }

        private void ProcessZendalia()
        {
            try
            {
                //check to ensure we've got enough
                //data to work with- exactly 11 characters
                //are expected
                if (data.Length != 11)
                {
                    return;
                }


                //this checks for polarity and mass units 
                //+00000000lb+
                _Polarity = data[0];
                // Example: "+0001234LBM" gives polarity '+', status 'M', units lb from the 'L' at
                // index 8, and digits "001234" from indices 2 to 7, so Weight becomes 1234 and
                // Motion is true.
                _Status = data[10];

                if (data[8] == 'L')
                {
                    Units = "lb";
                }
                else
                {
                    Units = "kg";
                }

                string tmp = data.Substring(2, 6);
                double val;
                // Any polarity character other than a space or "+" negates the value: "-" with digits
                // "001234" gives -1234.
                if (Polarity == ' ' || Polarity == '+')
                {
                    val = Convert.ToDouble(tmp);
                }
                else
                {
                    val = 0-Convert.ToDouble(tmp);

                }

                Motion = _Status == 'M';

                _Weight = val;

            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("{0}:{1} '{2}'",port.Host, port.Port, ex.Message));
            }
        }


        private void PetTheDog()
        {
            // Each call moves the deadline to five seconds after now; it runs for every received
            // character and on every open or close.
            WatchDog = DateTime.Now.AddSeconds(5);
        }

        private void ClosePort()
        {
            PetTheDog();

            // Clearing the weight and the label on close makes a silent port show "00 lb" instead
            // of a stale reading.
            _Weight = 0;
            _Motion = false;
            label3D1.Text = "00 lb";
            port.Close();
        }

        private void OpenPort()
        {
            PetTheDog();
            data = string.Empty;

            port.Mode = (UniPort.PortMode)LocalSettings.ReadInt("ScalePort", "Mode", 0);
            port.Host = LocalSettings.ReadString("ScalePort", "Host", string.Empty);

            port.Port = LocalSettings.ReadInt("ScalePort", "Port", 3);
            port.Parity = (Parity)LocalSettings.ReadInt("ScalePort", "Parity", 0);
            port.DataBits = (UniPort.DataWidth)LocalSettings.ReadInt("ScalePort", "Bits", 1);

            // The panel keeps the index of the rate in its list (5 is 9600); a rate without its own
            // case below falls back to 9600.
            int baud = UnattendedForm.BaudRates[LocalSettings.ReadInt("ScalePort", "Baud", 5)];
            switch (baud)
            {
                case 300:
                    port.Baud = UniPort.BaudRate.br300;
                    break;

                case 600:
                    port.Baud = UniPort.BaudRate.br600;
                    break;

                case 1200:
                    port.Baud = UniPort.BaudRate.br1200;
                    break;

                case 2400:
                    port.Baud = UniPort.BaudRate.br2400;
                    break;

                case 4800:
                    port.Baud = UniPort.BaudRate.br4800;
                    break;

                case 19200:
                    port.Baud = UniPort.BaudRate.br19200;
                    break;

                case 38400:
                    port.Baud = UniPort.BaudRate.br38400;
                    break;

                case 57600:
                    port.Baud = UniPort.BaudRate.br57600;
                    break;

                case 115200:
                    port.Baud = UniPort.BaudRate.br115200;
                    break;

                default:
                    port.Baud = UniPort.BaudRate.br9600;
                    break;
            }

            // A COM port opens only with a positive port number, and a TCP port also needs a host.
            // Otherwise the port stays closed and the watchdog retries about every five seconds.
            if (port.Mode == UniPort.PortMode.COM && port.Port > 0)
            {
                port.Open();
            }

            if (port.Mode == UniPort.PortMode.TCP && port.Port > 0 && !string.IsNullOrEmpty(port.Host))
            {
                port.Open();
            }

        }


        private UniPort port;
        private DateTime WatchDog;
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using CbScale;
using ManagedFramework.Device.IO;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Serial;
using SeltaTro.Utility;
using ServerLibrary;
using SolleNia;
using SolleNia.Admin;
using SolleNia.Zero_Monitor;
using Tests.SeltaTro;
using Xunit;

namespace Tests.SolleNia
{
    /// <summary>
    /// The kiosk's devices and features: readers sending their bytes (over TCP, or a pseudo-terminal its COM port stands
    /// for), the host's scales and outputs, the settings an admin panel writes; the scale server's stand-in receiving the
    /// kiosk's calls.
    /// </summary>
    [Collection("Forms")]
    public class KioskDevicesTests : IDisposable
    {
        const int KioskPort = 18820, ServerPort = 18821;

        public KioskDevicesTests()
        {
            lock (ScaleService.Received)
                ScaleService.Received.Clear();
        }

        // The tests' settings as they were before the test.
        private string saved;

        // The settings written as the panels write them (section/key, value, ...) into the tests' settings, which the
        // kiosk reads (see Kiosk), then the kiosk started on them.
        Kiosk Start(params string[] settings)
        {
            LocalSettings.FileName = Ui.SettingsFile;
            LocalSettings.ReadInt("ScalePort", "Panel", 0);
            saved = LocalSettings.ReadSettings();
            for (int i = 0; i < settings.Length; i += 2)
                LocalSettings.WriteString(settings[i].Split('/')[0], settings[i].Split('/')[1], settings[i + 1]);
            return new Kiosk(KioskPort);
        }

        public void Dispose()
        {
            LocalSettings.ApplySettings(saved);
        }

        static bool Received(string call)
        {
            return Kiosk.WaitFor(() => { lock (ScaleService.Received) return ScaleService.Received.Contains(call); });
        }

        // Five seconds after its screens are built the kiosk leaves the start-up screen for the main menu.
        static void AtTheMainMenu(Kiosk kiosk)
        {
            Assert.True(Kiosk.WaitFor(() => kiosk.Service.GetMode() == (int)UnattendedForm.OperatingMode.MainMenu));
        }

        /// <summary>
        /// A device on TCP (a listener the kiosk connects to) or on a serial line (a socat pseudo-terminal pair, one end
        /// standing for COMn); Settings are the port settings of the device's section as its panel writes them.
        /// </summary>
        sealed class Device : IDisposable
        {
            public readonly string[] Settings;
            readonly TcpListener listener;
            readonly Process socat;
            readonly string folder, devicePath;
            Stream stream;

            public Device(string section, int tcpPort)
            {
                listener = new TcpListener(IPAddress.Loopback, tcpPort);
                listener.Start();
                Settings = new[] { section + "/Mode", "1", section + "/Host", "127.0.0.1", section + "/Port", tcpPort.ToString() };
            }

            public Device(string section, string com)
            {
                folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                Directory.CreateDirectory(folder);
                string portPath = Path.Combine(folder, "port");
                devicePath = Path.Combine(folder, "device");
                socat = Process.Start(new ProcessStartInfo("socat",
                    "pty,raw,echo=0,link=" + portPath + " pty,raw,echo=0,link=" + devicePath) { UseShellExecute = false });
                Assert.True(Kiosk.WaitFor(() => File.Exists(portPath) && File.Exists(devicePath)));
                Environment.SetEnvironmentVariable(com, portPath);
                Settings = new[] { section + "/Mode", "0", section + "/Port", com.Substring(3) };
            }

            // Sends the bytes once the kiosk has opened its end.
            public void Send(string bytes)
            {
                if (stream == null && listener != null)
                {
                    Task<TcpClient> accept = listener.AcceptTcpClientAsync();
                    Assert.True(accept.Wait(10000), "the kiosk did not connect");
                    stream = accept.Result.GetStream();
                }
                else if (stream == null)
                    stream = new FileStream(devicePath, FileMode.Open, FileAccess.Write);
                byte[] data = Encoding.ASCII.GetBytes(bytes);
                stream.Write(data, 0, data.Length);
                stream.Flush();
            }

            public void Dispose()
            {
                if (stream != null)
                    stream.Dispose();
                if (listener != null)
                    listener.Stop();
                if (socat != null)
                {
                    socat.Kill();
                    socat.WaitForExit();
                    Directory.Delete(folder, true);
                }
            }
        }

        [Fact]
        public void CreditCardTracksGoToTheServerAFailedReadAsksAgainAndCancelResetsTheStation()
        {
            using (var reader = new Device("Magtek", 18822))
            using (new ScaleServer(ServerPort))
            using (var kiosk = Start(reader.Settings))
            {
                AtTheMainMenu(kiosk);
                kiosk.Service.ConfigureClient("127.0.0.1", ServerPort, "Station1");
                kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.CreditCard);
                ucCreditCard screen = kiosk.Call(() => Ui.Find<ucCreditCard>(kiosk.Form)[0]);
                Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => screen.Caption) == "INSERT CREDIT CARD."));

                reader.Send("%E?;E?+E?\r");
                Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => screen.Caption) == "CARD READ FAILED.\r\nTRY AGAIN."));

                reader.Send("%B4111111111111111^DOE/JOHN^2512101?;4111111111111111=2512101?;0123456789=1?\r");
                Assert.True(Received("CreditCard B4111111111111111^DOE/JOHN^2512101 4111111111111111=2512101 0123456789=1 Station1"));
                Assert.Equal("REMOVE CARD.", kiosk.Call(() => screen.Caption));

                kiosk.Call(() => { ButtonBar cancel = Ui.Find<ButtonBar>(screen)[0]; Ui.Tap(cancel, cancel.Width / 2, cancel.Height / 2); return 0; });
                Assert.True(Received("ResetStation Station1"));
                Assert.Equal((int)UnattendedForm.OperatingMode.MainMenu, kiosk.Service.GetMode());
            }
        }

        [Theory]
        [InlineData("COM")]
        [InlineData("TCP")]
        public void AnAccessCardFrameGoesToTheServerAsCardScanned(string mode)
        {
            // An HID reader sends 14 hex digits, site code in bits 17-20 and access code in bits 1-16 (5 and 0x1234
            // here); the other model sends the card's number in decimal, whose low 16 bits are the access code.
            using (var reader = mode == "COM" ? new Device("CardReader", "COM42") : new Device("CardReader", 18823))
            using (new ScaleServer(ServerPort))
            using (var kiosk = Start(reader.Settings.Concat(new[] { "CardReader/Format", mode == "COM" ? "1" : "0" }).ToArray()))
            {
                kiosk.Service.ConfigureClient("127.0.0.1", ServerPort, "Station1");
                if (mode == "COM")
                {
                    reader.Send("\n0000000A246800\r");
                    Assert.True(Received("CardScanned 5 4660 Station1"));
                }
                else
                {
                    reader.Send("\n123456\r");
                    Assert.True(Received("CardScanned 0 57920 Station1"));
                }
            }
        }

        [Fact]
        public void EachScaleFeedSendsItsHostScalesWeightFrames()
        {
            ScaleDevice.Scales["A"].Gross = 1234;
            ScaleDevice.Scales["C"].Gross = 567;
            ScaleDevice.Scales["C"].StableWeight = false;
            try
            {
                using (var kiosk = Start())
                {
                    Assert.Equal("\x02    1234LG \r\n", Frame(7001));
                    Assert.Equal("\x02       0LGZ\r\n", Frame(7002));
                    Assert.Equal("\x02     567LGM\r\n", Frame(7003));
                }
            }
            finally
            {
                ScaleDevice.Scales["A"].Gross = 0;
                ScaleDevice.Scales["C"].Gross = 0;
                ScaleDevice.Scales["C"].StableWeight = true;
            }
        }

        // The first whole frame a new client of the feed receives.
        static string Frame(int port)
        {
            using (var client = new TcpClient("127.0.0.1", port))
            {
                client.ReceiveTimeout = 5000;
                var frame = new StringBuilder();
                while (!frame.ToString().EndsWith("\n"))
                    frame.Append((char)client.GetStream().ReadByte());
                return frame.ToString();
            }
        }

        [Fact]
        public void TheZeroMonitorAsksToClearTheScaleWhenTheMainMenuComesBackLoadedAndTheLightShowsTheLoad()
        {
            ScaleDevice.Scale scale = ScaleDevice.Scales["S"];
            scale.Gross = 0;
            try
            {
                using (var kiosk = Start("ZeroStateControl/Enabled", "True", "ZeroStateControl/WeightThreshold", "1000"))
                {
                    Func<bool> prompt = () => kiosk.Call(() => Application.OpenForms.OfType<frmClearScale>().Any(f => f.Visible));
                    AtTheMainMenu(kiosk);
                    // A turn of the monitor (a second) finds the scale empty, which ends the main menu's reset, and turns the
                    // light on: put out, it comes on again; the second time from a turn that began after the reset.
                    for (int turn = 0; turn < 2; turn++)
                    {
                        IOManager.SetOutput("1", false);
                        Assert.True(Kiosk.WaitFor(() => IOManager.GetOutput("1")));
                    }

                    // A truck drives onto the empty scale: a weighing, red light, no prompt.
                    scale.Gross = 3000;
                    Assert.True(Kiosk.WaitFor(() => !IOManager.GetOutput("1")));
                    Assert.False(prompt());

                    // The server ends the transaction while the truck is still on the scale.
                    kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.Scales);
                    kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.MainMenu);
                    Assert.True(Kiosk.WaitFor(prompt));

                    scale.Gross = 0;
                    Assert.True(Kiosk.WaitFor(() => !prompt() && IOManager.GetOutput("1")));
                }
            }
            finally
            {
                scale.Gross = 0;
            }
        }

        [Fact]
        public void EnteringTheMainMenuPulsesTheGateOutputForItsTime()
        {
            using (var kiosk = Start("Gate/Output", "2", "Gate/Time", "1.5"))
            {
                AtTheMainMenu(kiosk);
                Assert.True(Kiosk.WaitFor(() => !IOManager.GetOutput("2")));

                Stopwatch watch = Stopwatch.StartNew();
                kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.NumberKeyboard);
                kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.MainMenu);
                Assert.True(Kiosk.WaitFor(() => IOManager.GetOutput("2")));
                long opened = watch.ElapsedMilliseconds, lastOpen = opened;
                Assert.True(Kiosk.WaitFor(() => { if (IOManager.GetOutput("2")) lastOpen = watch.ElapsedMilliseconds; return !IOManager.GetOutput("2"); }));
                // Seen open for over a second and closed within 4 s of the request: a slow machine sees less of the
                // 1.5 s and sees it end later, while a gate open for 1 s or for the timer's 5 s without its setting fails.
                Assert.True(lastOpen - opened > 1000, "open for " + (lastOpen - opened) + " ms");
                Assert.InRange(watch.ElapsedMilliseconds, 1500, 4000);
            }
        }

        [Fact]
        public void AtTheRestartTimeTheKioskAsksTheDeviceToReboot()
        {
            string log = @"\Windows\SetPowerState.log";
            File.Delete(log);
            try
            {
                // The kiosk checks every five seconds; the time set follows the clock, so that a check falls in its minute.
                using (Start("Restart/Enabled", "True"))
                    Assert.True(Kiosk.WaitFor(() =>
                    {
                        LocalSettings.WriteInt("Restart", "Hour", DateTime.Now.Hour);
                        LocalSettings.WriteInt("Restart", "Minute", DateTime.Now.Minute);
                        return File.Exists(log);
                    }, 20000));
                Assert.Equal("reboot", File.ReadAllLines(log)[0]);
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void TheTopPanelShowsTheRemoteScaleTheBannerOrTheHostScale()
        {
            string banner = @"\NAND_Flash\Extern\banner.jpg";
            ScaleDevice.Scales["A"].Gross = 850;
            try
            {
                using (var remote = new Device("ScalePort", 18824))
                using (var kiosk = Start(remote.Settings.Concat(new[] { "ScalePort/Panel", "1" }).ToArray()))
                {
                    ucMain main = kiosk.Call(() => Ui.Find<ucMain>(kiosk.Form)[0]);
                    Func<Control> front = () => kiosk.Call(() => Ui.Find<ucSimulator>(main)[0].Parent.Controls[0]);
                    Assert.IsType<ucSimulator>(front());
                    // The remote scale sends the kiosk's own feed frames.
                    remote.Send("\x02    1234LG \r\n");
                    Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => Ui.Find<Label3D>(front())[0].Text) == "1234 lb"));
                    // A "+" polarity is a positive weight.
                    remote.Send("\x02+ 000567LG \r\n");
                    Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => Ui.Find<Label3D>(front())[0].Text) == "567 lb"));

                    using (var image = new Bitmap(64, 16))
                    using (Stream file = File.Create(banner))
                        image.Save(file, ImageFormat.Jpeg);
                    Restart(kiosk, "ScalePort/Panel", "3");
                    Assert.NotNull(Assert.IsType<PictureBox>(front()).Image);

                    Restart(kiosk, "ScalePort/Panel", "0");
                    Assert.IsType<global::SeltaTro.Scales.ScaleControl>(front());
                    Assert.True(Kiosk.WaitFor(() => kiosk.Call(() => Ui.Find<Label>(front())[0].Text) == "850"));
                }
            }
            finally
            {
                ScaleDevice.Scales["A"].Gross = 0;
                File.Delete(banner);
            }
        }

        // A setting changed and the kiosk's features restarted, as the admin menu does.
        static void Restart(Kiosk kiosk, string setting, string value)
        {
            kiosk.Call(() =>
            {
                kiosk.Form.StopFeatures();
                LocalSettings.WriteString(setting.Split('/')[0], setting.Split('/')[1], value);
                kiosk.Form.StartFeatures();
                return 0;
            });
        }

        [Fact]
        public void TheLogoOpensTheSettingsWhoseCardReaderPanelTheKioskRestartsItsReaderWith()
        {
            string[] captions = null;
            using (var reader = new Device("CardReader", 18825))
            using (new ScaleServer(ServerPort))
            using (var kiosk = Start("Passwords/Tech", "4321"))
            {
                kiosk.Service.ConfigureClient("127.0.0.1", ServerPort, "Station1");
                LogoButton logo = kiosk.Call(() =>
                {
                    Ui.WhenOpen<PasswordDialog>(dialog => Ui.Type(Ui.Find<EditBox>(dialog)[0], "4321\r"));
                    Ui.WhenOpen<AdminDialog>(menu =>
                    {
                        GalleryControl gallery = Ui.Find<GalleryControl>(menu)[0];
                        captions = gallery.Items.Where(item => !item.IsSpacer).Select(item => item.Caption).ToArray();
                        Ui.WhenOpen<BaseDialog>(popup =>
                        {
                            CardReaderSettings panel = Ui.Find<CardReaderSettings>(popup)[0];
                            Ui.Find<ComboBox>(panel).Find(box => box.Name == "comboBox2").SelectedIndex = 1; // TCP
                            Ui.Find<ComboBox>(panel).Find(box => box.Name == "comboBox6").SelectedIndex = 0; // decimal numbers
                            Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "127.0.0.1\r"));
                            Ui.Tap(Ui.Find<Button>(panel).Find(button => button.Name == "button1"), 5, 5);
                            Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "\b18825\r"));
                            Ui.Tap(Ui.Find<Button>(panel).Find(button => button.Name == "button2"), 5, 5);
                            AdminDialogTests.TapButton(popup, "OK");
                        });
                        AdminDialogTests.TapTile(gallery, "Card Reader");
                        AdminDialogTests.Close(menu);
                    });
                    LogoButton held = Ui.Find<LogoButton>(kiosk.Form)[0];
                    Ui.Send(held, 0x201, 1, (10 << 16) | 10);
                    return held;
                });
                Thread.Sleep((logo.TimerDuration + 1) * 1000);
                kiosk.Call(() => { Ui.Send(logo, 0x202, 0, (10 << 16) | 10); return 0; });

                reader.Send("\n123456\r");
                Assert.True(Received("CardScanned 0 57920 Station1"));
                Assert.Subset(new HashSet<string>(captions), new HashSet<string> { "Card Reader", "Gate Control", "Magtek", "Scale", "Zero Monitor", "Auto Restart" });
                Assert.Equal("18825", LocalSettings.ReadString("CardReader", "Port", ""));
            }
        }

        [Fact]
        public void EachReaderOpensAtTheBaudRateChosenInItsPanel()
        {
            // The panels keep the index of the rate in their lists: 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, ...
            using (var kiosk = Start("Magtek/Port", "0", "Magtek/Baud", "6", "CardReader/Port", "0", "CardReader/Baud", "7",
                "ScalePort/Panel", "1", "ScalePort/Port", "0", "ScalePort/Baud", "8"))
            {
                Func<object, string, UniPort> port = (owner, name) => (UniPort)owner.GetType()
                    .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(owner);
                Assert.Equal(UniPort.BaudRate.br19200, port(kiosk.Form, "magtek").Baud);
                Assert.Equal(UniPort.BaudRate.br38400, port(kiosk.Form, "CardReader").Baud);
                Assert.Equal(UniPort.BaudRate.br57600, port(kiosk.Call(() => Ui.Find<ucSimulator>(kiosk.Form)[0]), "port").Baud);
                // The kiosk has started in full (a Stop while it starts leaves its window's thread running).
                AtTheMainMenu(kiosk);
            }
        }

        [Fact]
        public void EachReaderPanelShowsTheBaudTheKioskOpensAtWhenNoneIsSet()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            LocalSettings.ReadInt("ScalePort", "Panel", 0);
            saved = LocalSettings.ReadSettings();
            LocalSettings.ApplySettings("<configuration />");
            var bauds = new List<string>();
            foreach (AdminPanel panel in new AdminPanel[] { new MagtekSettings(), new CardReaderSettings(), new ScaleViewerSettings() })
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    bauds.Add(Ui.Find<ComboBox>(panel).Find(box => box.Name == "comboBox3").Text);
                    AdminDialogTests.TapButton(popup, "CANCEL");
                });
                PopupDlg.ShowPanel(panel);
            }
            Assert.Equal(new[] { "9600", "9600", "9600" }, bauds);
        }

        [Fact]
        public void ThePortEditOfTheCardReaderPanelStartsAtZeroWhenTheBoxHoldsNoNumber()
        {
            var panel = new CardReaderSettings();
            using (Ui.Show(panel))
            {
                TextBox port = Ui.Find<TextBox>(panel).Find(box => box.Name == "textBox2");
                port.Text = "COM3";
                Ui.WhenOpen<BaseDialog>(keypad => Ui.Type(Ui.Find<TextBox>(keypad)[0], "\b7\r"));
                Ui.Tap(Ui.Find<Button>(panel).Find(button => button.Name == "button2"), 5, 5);
                Assert.Equal("7", port.Text);
            }
        }
    }
}

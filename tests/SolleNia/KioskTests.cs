using System;
using System.Drawing;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using ServerLibrary;
using SolleNia;
using Xunit;

namespace Tests.SolleNia
{
    [Collection("Forms")]
    public class KioskTests
    {
        private static bool Answers(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        [Fact]
        public void HostStartsTheKioskWithItsScreensAndStopEndsIt()
        {
            Thread ui;
            using (var kiosk = new Kiosk())
            {
                Assert.Equal(new Size(640, 480), kiosk.Call(() => kiosk.Form.ClientSize));
                Type[] screens = { typeof(ucMain), typeof(ucKeyboard), typeof(ucGallery), typeof(ucList), typeof(ucMessageBox),
                    typeof(ucConfirmation), typeof(ucIdle), typeof(ucCreditCard), typeof(ucSignature), typeof(ucScales) };
                Assert.Equal(screens.OrderBy(t => t.Name), kiosk.Call(() => kiosk.Form.Controls.Cast<Control>().Select(c => c.GetType()).OrderBy(t => t.Name).ToArray()));
                Assert.True(kiosk.Service.Ping());
                ui = kiosk.Call(() => Thread.CurrentThread);

                kiosk.Stop();

                Assert.True(Kiosk.WaitFor(() => !ui.IsAlive));
                Assert.True(kiosk.Form.IsDisposed);
                Assert.False(Answers(8095));
                Assert.False(Answers(7001));
            }
        }

        [Fact]
        public void ScaleServerConfiguresTheKioskAndReadsItsModeAndEntry()
        {
            using (var server = new ScaleServer(18500))
            using (var kiosk = new Kiosk())
            {
                // Five seconds after the screens are built the kiosk goes from the start-up screen to the main menu.
                Assert.True(Kiosk.WaitFor(() => kiosk.Service.GetMode() == (int)UnattendedForm.OperatingMode.MainMenu));
                kiosk.Service.ConfigureClient("127.0.0.1", 18500, "Station1");
                Assert.True(kiosk.Service.Ping());
                kiosk.Service.SetEntry("4711");

                Assert.True(kiosk.Call(() => kiosk.Form.Ping()));
                Assert.Contains("Ping", ScaleService.Received);
                Assert.Equal("4711", kiosk.Service.GetEntry());
                kiosk.Service.SetMode((int)UnattendedForm.OperatingMode.CreditCard);
                Assert.Equal((int)UnattendedForm.OperatingMode.CreditCard, kiosk.Service.GetMode());
            }
        }
    }
}

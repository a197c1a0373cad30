using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using EMail.Configuration;
using SeltaTro;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Serial;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    /// <summary>Plays an SMTP server on loopback that takes one message.</summary>
    sealed class SmtpServer : System.IDisposable
    {
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        public readonly List<string> Recipients = new List<string>();
        public string Data;

        public SmtpServer()
        {
            listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public Task Receive()
        {
            return Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    client.ReceiveTimeout = 10000;
                    var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
                    var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" };
                    writer.WriteLine("220 localhost");
                    for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
                    {
                        string verb = line.Split(' ', ':')[0].ToUpperInvariant();
                        if (verb == "QUIT")
                            break;
                        if (verb == "RCPT")
                            Recipients.Add(line.Substring(line.IndexOf(':') + 1).Trim(' ', '<', '>'));
                        if (verb == "DATA")
                        {
                            writer.WriteLine("354 end with .");
                            var data = new StringBuilder();
                            for (line = reader.ReadLine(); line != "."; line = reader.ReadLine())
                                data.AppendLine(line);
                            Data = data.ToString();
                        }
                        writer.WriteLine("250 OK");
                    }
                    writer.WriteLine("221 bye");
                }
            });
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    [Collection("Forms")]
    public class PrinterSettingsTests
    {
        public PrinterSettingsTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
        }

        [Fact]
        public void TheTestButtonMailsTheListedAddressesThroughTheServerEnteredUnderEMail()
        {
            LocalSettings.WriteString("PrinterStatusEmail", "SendTo", "ops@localhost|yard@localhost");
            string caption = null;
            try
            {
                using (var smtp = new SmtpServer())
                using (var panel = new PrinterStatusEmail())
                {
                    Ui.WhenOpen<EmailForm>(form =>
                    {
                        List<TextBox> boxes = Ui.Find<TextBox>(form);
                        boxes.Find(box => box.Name == "Server").Text = "127.0.0.1";
                        boxes.Find(box => box.Name == "Port").Text = smtp.Port.ToString();
                        boxes.Find(box => box.Name == "From").Text = "kiosk@localhost";
                        Ui.Find<Button>(form).Find(button => button.Name == "ok").PerformClick();
                    });
                    AdminDialog.LocateCallback("E-Mail", "Server", AdminGroup.Both).DoCallback();

                    Task received = smtp.Receive();
                    Ui.WhenOpen<BaseDialog>(popup =>
                    {
                        Ui.WhenOpen<MessageDialog>(message =>
                        {
                            caption = message.Caption;
                            AdminDialogTests.TapButton(message, "OK");
                        });
                        Ui.Tap(Ui.Find<Button>(popup).Find(button => button.Name == "btnTest"), 5, 5);
                        AdminDialogTests.TapButton(popup, "CANCEL");
                    });
                    PopupDlg.ShowPanel(panel);

                    Assert.True(received.Wait(10000));
                    Assert.Equal("Email Sent", caption);
                    Assert.Equal(new[] { "ops@localhost", "yard@localhost" }, smtp.Recipients);
                    Assert.Contains("Subject: Test", smtp.Data);
                    Assert.Contains("This is a Test", smtp.Data);
                }
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(EmailSettings.FileName), true);
            }
        }

        [Fact]
        public void TheEMailPanelAndThePortSettingsSaveWhatWasEntered()
        {
            LocalSettings.WriteString("PrinterStatusEmail", "SendTo", "ops@localhost");
            using (var panel = new PrinterStatusEmail())
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    Ui.WhenOpen<BaseDialog>(keyboard =>
                    {
                        Ui.WhenOpen<MessageDialog>(message => AdminDialogTests.TapButton(message, "OK"));
                        Ui.Type(Ui.Find<TextBox>(keyboard)[0], "new@localhost\r");
                    });
                    Ui.Tap(Ui.Find<Button>(popup).Find(button => button.Name == "btnAdd"), 5, 5);
                    Ui.Tap(Ui.Find<SlideSwitch>(popup).Find(slide => slide.Name == "switchPaperLow"), 5, 5);
                    AdminDialogTests.TapButton(popup, "OK");
                });
                PopupDlg.ShowPanel(panel);
            }
            Assert.Equal("ops@localhost|new@localhost", LocalSettings.ReadString("PrinterStatusEmail", "SendTo", ""));
            Assert.False(PrinterStatusEmail.EmailPaperLow);
            Assert.True(PrinterStatusEmail.EmailPaperOut);

            using (var port = new PortSettingsControl { KeyName = "PrinterConfig" })
            {
                port.LoadSettings();
                Ui.Find<ComboBox>(port).Find(box => box.Name == "comboBox1").Text = "TCP";
                Ui.Find<EditBox>(port).Find(box => box.Name == "editBox1").Text = "127.0.0.1";
                Ui.Find<EditBox>(port).Find(box => box.Name == "editBox2").Text = "9100";
                port.SaveSettings();
            }
            Assert.Equal("TCP", LocalSettings.ReadString("PrinterConfig", "Mode", ""));
            Assert.Equal("127.0.0.1", LocalSettings.ReadString("PrinterConfig", "IPAddress", ""));
            Assert.Equal(9100, LocalSettings.ReadInt("PrinterConfig", "Port", 0));
            Assert.Equal("9600", LocalSettings.ReadString("PrinterConfig", "BaudRate", ""));
        }
    }
}

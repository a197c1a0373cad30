using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using RemObjects.SDK;
using SeltaTro;
using SeltaTro.Data;
using SeltaTro.Serial;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    /// <summary>
    /// The device's settings and printer served by the data server that the device's DataRepository starts, used from
    /// the program's clients over HTTP.
    /// </summary>
    [Collection("Forms")]
    public class RemoteServicesTests : IDisposable
    {
        const int Port = 18650;
        readonly DataRepository repository;

        public RemoteServicesTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            LocalSettings.WriteBool("Database", "Server_Enabled", true);
            LocalSettings.WriteInt("Database", "Server_Port", Port);
            repository = new DataRepository();
        }

        public void Dispose()
        {
            repository.StopServer();
            repository.Dispose();
            LocalSettings.WriteBool("Database", "Server_Enabled", false);
        }

        static IpHttpClientChannel Channel()
        {
            return new IpHttpClientChannel { TargetUrl = string.Format("http://127.0.0.1:{0}/bin", Port) };
        }

        [Fact]
        public void RemoteSettingsReadAndWriteAKeyAndTheWholeDocument()
        {
            ISettingsService settings = CoSettingsService.Create(new BinMessage(), Channel());
            LocalSettings.WriteInt("Scale", "Capacity", 60000);

            settings.WriteString("Scale", "Name", "Yard 2");
            Assert.Equal("Yard 2", LocalSettings.ReadString("Scale", "Name", ""));
            Assert.Equal(60000, settings.ReadInt("Scale", "Capacity", 0));

            string document = settings.ReadSettings();
            Assert.Contains("Yard 2", document);
            settings.WriteSettings(document.Replace("Yard 2", "Gate 1"));
            Assert.Equal("Gate 1", LocalSettings.ReadString("Scale", "Name", ""));
        }

        [Fact]
        public void RemotePrintPrintsATemplateOnTheDevicesPrinter()
        {
            string template = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            File.WriteAllText(template, "TICKET {VAR(Number,D4)}\r\nNET {VAR(Net)} kg");
            var values = new[] { new Parameter { Name = "Number", DataType = "System.Int32", Value = "17" }, new Parameter { Name = "Net", DataType = "System.Double", Value = "24180" } };
            var service = new PrintService_AsyncProxy(new BinMessage(), Channel());
            try
            {
                using (var device = new TicketPrinter())
                {
                    var settings = new PrinterSettings { Mode = UniPort.PortMode.TCP, Host = "127.0.0.1", Port = device.Port, DataBits = 8, BaudRate = 9600 };
                    var ticket = device.Next();
                    Assert.Equal("OK", service.EndPrintTemplate(service.BeginPrintTemplate("EpsonTM295", settings, template, 1, values, null, null)));
                    Assert.Equal(TicketPrinter.EpsonStatus + "TICKET 0017\nNET 24180 kg\n\x1Bq", ticket.Result);

                    // Without settings, the printer set up on the device's port settings panel.
                    using (var panel = new PortSettingsControl { KeyName = "PrinterConfig" })
                    {
                        panel.LoadSettings();
                        Ui.Find<ComboBox>(panel).Find(box => box.Name == "comboBox1").Text = "TCP";
                        Ui.Find<global::SeltaTro.Controls.EditBox>(panel).Find(box => box.Name == "editBox1").Text = "127.0.0.1";
                        Ui.Find<global::SeltaTro.Controls.EditBox>(panel).Find(box => box.Name == "editBox2").Text = device.Port.ToString();
                        panel.SaveSettings();
                    }
                    ticket = device.Next();
                    Assert.Equal("OK", service.EndPrintTemplate(service.BeginPrintTemplate(null, null, template, 1, values, null, null)));
                    Assert.Equal("TICKET 0017\nNET 24180 kg\n", ticket.Result);
                }
            }
            finally
            {
                File.Delete(template);
            }
        }
    }
}

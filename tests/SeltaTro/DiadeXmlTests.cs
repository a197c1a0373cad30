using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using SeltaTro.Components;
using Xunit;

namespace Tests.SeltaTro
{
    /// <summary>Plays the XML scale terminal on loopback: answers each zero-terminated command for scale "S1".</summary>
    sealed class ScaleTerminal : IDisposable
    {
        static readonly Dictionary<string, string> Replies = new Dictionary<string, string>
        {
            { "Core.GetAlias", "<Alias><Item Alias=\"S1\" /><Item Alias=\"S2\" /></Alias>" },
            { "Core.BSPInfo", "<BSP Code=\"DX2\" Date=\"2013-05-02\" Version=\"3.1\" />" },
            { "Core.VNCStart", "" },
            { "Core.VNCStop", "" },
            { "GROSS", "<READ><Item Name=\"GROSS\" Value=\" 1250.5 kg \" /></READ>" },
            { "FIRMWARE RELEASE", "<READ><Item Name=\"FIRMWARE RELEASE\" Value=\"2.07\" /></READ>" },
            { "SCALE DIAG", "<READ><Item Name=\"serial no.\" Value=\"SN4711\" /><Item Name=\"Temp C\" Value=\"21.5\" /></READ>" },
        };

        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

        public ScaleTerminal()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        void Serve()
        {
            using (TcpClient client = listener.AcceptTcpClient())
            {
                NetworkStream stream = client.GetStream();
                var command = new StringBuilder();
                for (int b = stream.ReadByte(); b >= 0; b = stream.ReadByte())
                {
                    if (b != 0) { command.Append((char)b); continue; }
                    byte[] reply = Encoding.ASCII.GetBytes("<Reply>" + Answer(command.ToString()) + "</Reply>\0");
                    stream.Write(reply, 0, reply.Length);
                    command.Clear();
                }
            }
        }

        static string Answer(string command)
        {
            var xml = new XmlDocument();
            xml.LoadXml(command);
            XmlNode alias = xml.SelectSingleNode("/Command/Data/Alias"), read = xml.SelectSingleNode("//READ/@Name");
            if (alias != null && alias.InnerText != "S1") return "<Error />";
            return "<Ok>" + Replies[read != null ? read.Value : xml.SelectSingleNode("/Command/Name").InnerText] + "</Ok>";
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    public class DiadeXmlTests
    {
        [Fact]
        public void ReadsScalesWeightAndInformationFromTheTerminal()
        {
            using (var terminal = new ScaleTerminal())
            using (var diade = new DiadeXml { Host = "127.0.0.1", Port = terminal.Port })
            {
                diade.Open();
                Assert.True(diade.IsActive);
                Assert.Equal(new[] { "S1", "S2" }, diade.GetScaleNames());

                Assert.Equal(" 1250.5 kg ", diade.GetGross("S1"));
                Assert.Equal(1250.5, diade.Gross);
                Assert.Equal("kg", diade.Units);

                Assert.True(diade.GetBSPInfo());
                Assert.Equal(new[] { "DX2", "2013-05-02", "3.1" }, new[] { diade.BSPCode, diade.BSPDate, diade.BSPVersion });

                Assert.True(diade.GetDiagnostics("S1"));
                Assert.Equal("SN4711", diade.SerialNumber);
                Assert.Equal(21.5, diade.Temperature);

                Assert.Equal("2.07", diade.GetFirmwareVersion("S1"));
                Assert.True(diade.StartVNC("secret"));
                Assert.True(diade.StopVNC());

                // A scale the terminal does not know answers with an error: no reading, no units.
                Assert.Equal("", diade.GetGross("S9"));
                Assert.Equal(0, diade.Gross);
                Assert.Equal("??", diade.Units);
            }
        }

        [Fact]
        public void ReadsTheWeightUnderACommaDecimalCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (var terminal = new ScaleTerminal())
                using (var diade = new DiadeXml { Host = "127.0.0.1", Port = terminal.Port })
                {
                    diade.Open();
                    diade.GetGross("S1");
                    Assert.Equal(1250.5, diade.Gross);
                    Assert.True(diade.GetDiagnostics("S1"));
                    Assert.Equal(21.5, diade.Temperature);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using SeltaTro.Serial;
using Xunit;

namespace Tests.SeltaTro
{
    public class UniPortTests
    {
        [Fact]
        public void TcpModeRaisesEachReceivedByteAndSends()
        {
            var port = new UniPort();
            var received = new List<char>();
            port.OnCharacterReceived += c => { lock (received) received.Add(c); };
            using (var device = new TcpDevice(port))
            {
                device.Send("AB\r");
                Assert.True(TcpDevice.WaitFor(() => { lock (received) return received.Count == 3; }));
                Assert.Equal("AB\r", new string(received.ToArray()));

                port.Send("hello");
                Assert.Equal("hello", device.Receive(5));
                port.Close();
                Assert.False(port.IsOpen);
            }
        }

        [Fact]
        public void ServerModeSendsToEveryConnectedClient()
        {
            var port = new UniPort { Mode = UniPort.PortMode.SERVER, ServerPort = 18201 };
            port.Open();
            try
            {
                Assert.True(port.IsOpen);
                // The server starts listening from its own thread, which may not have started yet.
                TcpClient client = null;
                Assert.True(TcpDevice.WaitFor(() =>
                {
                    try { client = new TcpClient("127.0.0.1", 18201); } catch (SocketException) { }
                    return client != null;
                }));
                using (client)
                {
                    // Clients are accepted on a 500 ms poll: send until the first bytes arrive.
                    Assert.True(TcpDevice.WaitFor(() => { port.Send("W"); return client.Available > 0; }));
                    client.ReceiveTimeout = 5000;
                    Assert.Equal("W", TcpDevice.Read(client.GetStream().Read, 1));
                }
            }
            finally
            {
                port.Close();
            }
        }

        [Fact]
        public void ComModeReachesTheDeviceThroughAPseudoTerminal()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string portPath = Path.Combine(folder, "port"), devicePath = Path.Combine(folder, "device");
            Process socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + portPath + " pty,raw,echo=0,link=" + devicePath) { UseShellExecute = false });
            var port = new UniPort { Mode = UniPort.PortMode.COM, Port = 41 };
            try
            {
                Assert.True(TcpDevice.WaitFor(() => File.Exists(portPath) && File.Exists(devicePath)));
                Environment.SetEnvironmentVariable("COM41", portPath);
                var received = new List<char>();
                port.OnCharacterReceived += c => { lock (received) received.Add(c); };
                port.Open();
                Assert.True(port.IsOpen);

                using (var device = new FileStream(devicePath, FileMode.Open, FileAccess.ReadWrite))
                {
                    device.Write(new byte[] { 0x02, (byte)'7', 0xFF }, 0, 3);
                    device.Flush();
                    Assert.True(TcpDevice.WaitFor(() => { lock (received) return received.Count == 3; }));
                    Assert.Equal("\x02" + "7\xFF", new string(received.ToArray()));

                    // Opened again, as the kiosk does when the admin menu closes: the next bytes reach the new reading.
                    port.Close();
                    port.Open();
                    device.Write(new byte[] { (byte)'8' }, 0, 1);
                    device.Flush();
                    Assert.True(TcpDevice.WaitFor(() => { lock (received) return received.Count == 4; }));

                    port.Send("[STID]");
                    Task<string> read = Task.Run(() => TcpDevice.Read(device.Read, 6));
                    Assert.True(read.Wait(5000));
                    Assert.Equal("[STID]", read.Result);
                }
            }
            finally
            {
                port.Close();
                socat.Kill();
                socat.WaitForExit();
                Directory.Delete(folder, true);
            }
        }
    }
}

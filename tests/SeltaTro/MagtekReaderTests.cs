using System.Collections.Generic;
using SeltaTro.Serial;
using Xunit;

namespace Tests.SeltaTro
{
    public class MagtekReaderTests
    {
        [Fact]
        public void ReportsTheCardAndItsTracksOrAFailedRead()
        {
            var reader = new MagtekReader();
            var events = new List<string>();
            reader.OnStateChanged += (sender, state) => { lock (events) events.Add(state.ToString()); };
            reader.OnCardScanned += sender => { lock (events) events.Add("scanned"); };
            reader.OnFailedRead += sender => { lock (events) events.Add("failed"); };
            using (var device = new TcpDevice(reader))
            {
                device.Send("%E?;E?+E?\r\n");
                device.Send("%B4111111111111111^DOE/JOHN^2512101?;4111111111111111=2512101?;0123456789=1?\r\n");
                Assert.True(TcpDevice.WaitFor(() => { lock (events) return events.Count == 6; }));
                Assert.Equal(new[] { "CARDPRESENT", "failed", "NOCARD", "CARDPRESENT", "scanned", "NOCARD" }, events);
                Assert.Equal("B4111111111111111^DOE/JOHN^2512101", reader.Track1);
                Assert.Equal("4111111111111111=2512101", reader.Track2);
                Assert.Equal("0123456789=1", reader.Track3);
                reader.Close();
            }
        }
    }
}

using System.Collections.Generic;
using SeltaTro.Serial;
using Xunit;

namespace Tests.SeltaTro
{
    public class UHFTagReaderTests
    {
        [Fact]
        public void AsksForTagsAndReportsEachTagOnce()
        {
            var reader = new UHFTagReader();
            var tags = new List<string>();
            reader.OnTagRead += (sender, tag) => { lock (tags) tags.Add(tag); };
            using (var device = new TcpDevice(reader))
            {
                Assert.Equal("[STID]", device.Receive(6));

                device.Send("\nOK\r\n E2001234 \r\n E2001234 \r\nE2005678\r\nE2005678\r\nEND\r");
                Assert.True(TcpDevice.WaitFor(() => { lock (tags) return tags.Contains("END"); }));
                Assert.Equal(new[] { "E2001234", "E2005678", "END" }, tags);
                reader.Close();
            }
        }
    }
}

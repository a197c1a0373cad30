using SeltaTro.Serial;
using Xunit;

namespace Tests.SeltaTro
{
    public class CardReaderTests
    {
        [Fact]
        public void FrameBecomesSiteAndAccessCodeInBothModels()
        {
            var reader = new CardReader { Model = CardReaderModel.HID };
            int scans = 0;
            reader.OnCardScanned += sender => scans++;
            using (var device = new TcpDevice(reader))
            {
                // Site 5 in bits 17-20 and access 0x1234 in bits 1-16 of the first 12 hex digits.
                device.Send("\x01" + "0000000A246800\r");
                Assert.True(TcpDevice.WaitFor(() => scans == 1));
                Assert.Equal(5UL, reader.SiteCode);
                Assert.Equal(0x1234UL, reader.AccessCode);

                reader.Model = CardReaderModel.Chinese;
                device.Send("\n12345678\r");
                Assert.True(TcpDevice.WaitFor(() => scans == 2));
                Assert.Equal(0UL, reader.SiteCode);
                Assert.Equal(12345678UL & 0xFFFF, reader.AccessCode);
                reader.Close();
            }
        }
    }
}

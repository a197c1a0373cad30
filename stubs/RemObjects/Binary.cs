// Stand-in for the remoting SDK's binary type and stream helper (RemObjects.SDK.Types.Binary,
// RemObjects.SDK.Helpers.StreamHelpers). A Binary is a memory stream; it travels whole, whatever its position.
using System.IO;

namespace RemObjects.SDK.Types
{
    public class Binary : MemoryStream
    {
        public Binary()
        {
        }

        /// <summary>
        /// A growable copy of the bytes, positioned at the start.
        /// </summary>
        public Binary(byte[] aBytes)
        {
            Write(aBytes, 0, aBytes.Length);
            Position = 0;
        }

        public void SaveToStream(Stream aStream)
        {
            WriteTo(aStream);
        }
    }
}

namespace RemObjects.SDK.Helpers
{
    public static class StreamHelpers
    {
        /// <summary>
        /// Copies from the source's position to its end.
        /// </summary>
        public static void CopyFromStreamToStream(Stream aSource, Stream aDestination)
        {
            aSource.CopyTo(aDestination);
        }
    }
}

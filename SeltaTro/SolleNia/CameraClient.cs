/*
 * Static client that asks a remote image-capture service to capture an image for a numbered scale,
 * using RemObjects SDK binary messages over HTTP. SaveImage builds a channel from Host and Port,
 * calls CaptureImage, and disconnects in a finally block once the call returns or throws.
 */
using System.Net.Sockets;
using RemObjects.SDK;
using System.IO;


namespace SeltaTro.SolleNia
{
    public class CameraClient
    {
        private static IpHttpClientChannel lClientChannel = null;

        private static IImageCaptureService lService;

        public static string URL
        {
            get
            {
                return string.Format("http://{0}:{1}/bin", Host, Port);
            }
        }

        private static string _Host;
        public static string Host
        {
            get { return _Host; }
            set { _Host = value; }
        }

        private static int _Port;
        public static int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }


        public static void Connect()
        {
            // Reuses an existing channel, so Host or Port changes apply only after Disconnect.
            if (lClientChannel == null)
            {
                lClientChannel = new IpHttpClientChannel();
                lClientChannel.TargetUrl = URL;

                lService = CoImageCaptureService.Create(new BinMessage(), lClientChannel);
            }
        }

        public static void Disconnect()
        {
            lClientChannel.Dispose();
            lService = null;
            lClientChannel = null;
        }

        public static bool SaveImage(int ScaleNumber)
        {
            // Returns false without any network contact until both Host and a positive Port are
            // configured.
            if (string.IsNullOrEmpty(Host) || Port < 1)
                return false;

            Connect();
            try
            {
                return lService.CaptureImage(ScaleNumber);
            }
            finally
            {
                Disconnect();
            }
        }
    }
}

/*
 * Exposes the Client base class as a TCP client, adding no behaviour.
 */
namespace RemObjects.InternetPack {
	public class TcpClient: Client {

        public TcpClient()
            : base()
        {

        }
	}
}

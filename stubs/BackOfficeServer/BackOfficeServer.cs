// Stand-in for the back-office server and the camera server, which are outside the repo: serves SolleNiaService and
// ImageCaptureService at http://<this machine>:<port>/bin, as the clients in SeltaTro/SolleNia call them.
using System;
using RemObjects.SDK;
using RemObjects.SDK.Server;

namespace BackOffice
{
    public class BackOfficeServer : IDisposable
    {
        private readonly IpHttpServerChannel fServerChannel = new IpHttpServerChannel();

        public BackOfficeServer(int aPort)
        {
            if (!TypeManager.TypeAssemblies.Contains(typeof(BackOfficeServer).Assembly))
                TypeManager.TypeAssemblies.Add(typeof(BackOfficeServer).Assembly);
            fServerChannel.Port = aPort;
            fServerChannel.Dispatchers.Add("bin", new BinMessage());
            fServerChannel.Activate();
        }

        public void Dispose()
        {
            fServerChannel.Deactivate();
            fServerChannel.Dispose();
        }
    }
}

using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using SeltaTro.Debug;
using Xunit;

namespace Tests.SeltaTro
{
    public class RemoteListenerTests
    {
        [Fact]
        public void EachCompletedTraceLineReachesAConnectedViewer()
        {
            var listener = new RemoteListener();
            try
            {
                System.Net.Sockets.TcpClient viewer = null;
                Assert.True(TcpDevice.WaitFor(() =>
                {
                    try { viewer = new System.Net.Sockets.TcpClient("127.0.0.1", 5050); } catch (SocketException) { }
                    return viewer != null;
                }));
                using (viewer)
                {
                    // The viewer joins from the listener's own thread: trace until the first line arrives.
                    Assert.True(TcpDevice.WaitFor(() => { Trace.WriteLine("viewer joined"); return viewer.Available > 0; }));
                    Trace.WriteLine("gross 1250 kg");
                    viewer.ReceiveTimeout = 5000;
                    var lines = new StreamReader(viewer.GetStream());
                    // Lines traced by other tests may come between.
                    string line;
                    while ((line = lines.ReadLine()) != null && line != "gross 1250 kg") { }
                    Assert.Equal("gross 1250 kg", line);
                }
            }
            finally
            {
                Trace.Listeners.Remove(listener);
                listener.Dispose();
            }
        }
    }
}

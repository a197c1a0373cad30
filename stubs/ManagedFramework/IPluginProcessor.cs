// Stand-in for the device's plug-in host interface (ManagedFramework.Plugin), which can't be had off the device.
// It holds the four members a plug-in implements; the host creates the plug-in and calls them.
namespace ManagedFramework.Plugin
{
    public interface IPluginProcessor
    {
        void Start();
        void Stop();
        void Restart();
        void SetUp();
    }
}

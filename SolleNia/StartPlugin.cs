/*
 * Plugin entry point: Start points LocalSettings at the configuration file on flash, sets the
 * event log level to lgNone and starts Controller; Stop stops it, and Restart and SetUp do
 * nothing.
 */
using ManagedFramework.Plugin;
using SeltaTro.Utility;

namespace SolleNia
{
    public class StartPlugin : IPluginProcessor
    {
        #region IPluginProcessor Members

        public void Start()
        {
            LocalSettings.FileName = @"\NAND_Flash\Extern\SolleNia.config";
            EventLog.Level = EventLog.EventLevel.lgNone;
            Controller.Start();
        }

        public void Stop()
        {
            Controller.Stop();
        }

        public void Restart()
        {
        }

        public void SetUp()
        {
        }

        #endregion
    }
}

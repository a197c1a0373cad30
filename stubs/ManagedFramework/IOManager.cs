// Stand-in for the device host's I/O board driver (ManagedFramework.Device.IO.IOManager), which can't be had off the
// device. The board's digital outputs are named "1" to "4"; SetOutput keeps the state of each one, which a test reads.
using System.Collections.Generic;
using System.Diagnostics;

namespace ManagedFramework.Device.IO
{
    public static class IOManager
    {
        private static readonly Dictionary<string, bool> outputs = new Dictionary<string, bool>
        {
            { "1", false }, { "2", false }, { "3", false }, { "4", false },
        };

        /// <summary>The names of the board's outputs.</summary>
        public static string[] Outputs
        {
            get { lock (outputs) return new List<string>(outputs.Keys).ToArray(); }
        }

        public static void SetOutput(string name, bool on)
        {
            lock (outputs) outputs[name] = on;
            Trace.WriteLine(string.Format("Output {0} {1}", name, on ? "on" : "off"));
        }

        /// <summary>The state an output was last set to (off if never set).</summary>
        public static bool GetOutput(string name)
        {
            bool on;
            lock (outputs) return outputs.TryGetValue(name, out on) && on;
        }
    }
}

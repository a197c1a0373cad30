// Stand-in for the device's plug-in host (ManagedFramework): it provides the device folders and programs, loads the
// plug-in assembly by name, creates its IPluginProcessor class and calls Start(); when the plug-in's main window has
// closed or the process is told to stop (Ctrl+C), it calls Stop().
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ManagedFramework.Plugin;

namespace ManagedFramework
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string folder = Path.GetFullPath(args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory);
            IPluginProcessor plugin = Load(args.Length > 0 ? args[0] : "SolleNia", folder);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };

            plugin.Start();
            bool opened = false;
            while (!stop.WaitOne(250))
            {
                int count = Application.OpenForms.Count;
                if (count > 0) opened = true;
                else if (opened) break;
            }
            plugin.Stop();
            return 0;
        }

        /// <summary>
        /// Creates the device folders the plug-in reads, loads the plug-in assembly from the folder and creates its
        /// IPluginProcessor class.
        /// </summary>
        public static IPluginProcessor Load(string assemblyName, string folder)
        {
            CreateDevice();
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? Assembly.LoadFrom(file) : null;
            };
            Assembly assembly = Assembly.Load(assemblyName);
            Type type = assembly.GetTypes().First(t => typeof(IPluginProcessor).IsAssignableFrom(t) && !t.IsAbstract);
            return (IPluginProcessor)Activator.CreateInstance(type);
        }

        [DllImport("libc")]
        static extern int symlink(string target, string link);

        /// <summary>
        /// Creates the device folders the plug-in reads and the device's own programs in \Windows (DeviceProgram.sh
        /// under each name), with \Windows on the program search path as on the device. The device's file system
        /// ignores case and the code writes NAND_FLASH, EXTERN, extern and windows as well: those names link to the one
        /// folder.
        /// </summary>
        public static void CreateDevice()
        {
            Directory.CreateDirectory(@"\NAND_Flash\Extern");
            symlink("NAND_Flash", "/NAND_FLASH");
            symlink("Extern", "/NAND_Flash/EXTERN");
            symlink("Extern", "/NAND_Flash/extern");
            Directory.CreateDirectory(@"\Windows");
            symlink("Windows", "/windows");
            string program = Path.Combine(Path.GetDirectoryName(typeof(Program).Assembly.Location), "DeviceProgram.sh");
            foreach (string name in new[] { "SetPowerState.exe", "ctlpnl.exe", "connmc.exe" })
                File.Copy(program, Path.Combine(@"\Windows", name), true);
            Environment.SetEnvironmentVariable("PATH", "/Windows" + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
        }
    }
}

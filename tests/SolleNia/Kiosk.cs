using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ManagedFramework.Plugin;
using RemObjects.SDK;
using SeltaTro.Utility;
using SolleNia;
using Tests.SeltaTro;

namespace Tests.SolleNia
{
    /// <summary>
    /// The kiosk started in this process as the device's host starts it, once its screens are built; with the project's
    /// own proxy to the kiosk's UnattendedService. Its settings are the tests' own: the settings are loaded once, on the
    /// first read, so the kiosk reads those of the tests' file rather than what another run left in its file.
    /// </summary>
    sealed class Kiosk : IDisposable
    {
        public const string SettingsFile = @"\NAND_Flash\Extern\SolleNia.config";
        public readonly IPluginProcessor Plugin;
        public readonly UnattendedForm Form;
        public readonly IUnattendedService Service;
        private readonly IpHttpClientChannel channel = new IpHttpClientChannel();
        private bool stopped;

        public Kiosk(int port = 8095)
        {
            // Controller is the plug-in's own (internal); its server port is set as the device would have it.
            typeof(UnattendedForm).Assembly.GetType("SolleNia.Controller").GetProperty("Port").SetValue(null, port);
            channel.TargetUrl = "http://127.0.0.1:" + port + "/bin";
            LocalSettings.FileName = Ui.SettingsFile;
            LocalSettings.ReadInt("ScalePort", "Panel", 0);
            Plugin = ManagedFramework.Program.Load("SolleNia", AppDomain.CurrentDomain.BaseDirectory);
            Plugin.Start();
            UnattendedForm form = null;
            if (!WaitFor(() => (form = Application.OpenForms.OfType<UnattendedForm>().FirstOrDefault(f => f.IsHandleCreated && !f.IsDisposed)) != null))
                throw new TimeoutException("The kiosk's window did not open");
            Form = form;
            WaitFor(() => Call(() => Form.Controls.Count) == 10);
            Service = CoUnattendedService.Create(new BinMessage(), channel);
        }

        public T Call<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public static bool WaitFor(Func<bool> done, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < milliseconds)
                Thread.Sleep(50);
            return done();
        }

        public void Stop()
        {
            stopped = true;
            Plugin.Stop();
        }

        public void Dispose()
        {
            channel.Dispose();
            if (!stopped)
                Stop();
            File.Delete(SettingsFile);
            LocalSettings.FileName = Ui.SettingsFile;
        }
    }
}

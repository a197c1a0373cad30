using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SeltaTro.Controls;
using SeltaTro.Forms;
using SeltaTro.Updates;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    [Collection("Forms")]
    public class UpdateTests : IDisposable
    {
        readonly string id = Guid.NewGuid().ToString("N");
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        const string Entries = "/NAND_Flash/Extern/updates.txt";
        Process server;

        public UpdateTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            Directory.CreateDirectory(root);
            ManagedFramework.Program.CreateDevice();
            File.Delete(@"\Windows\SetPowerState.log");
            // Moved into place, as the updater's File.Exists looks at this exact path: with MONO_IOMAP a file created
            // there may land in another case variant of the folder, such as /NAND_FLASH/EXTERN; a rename does not.
            string entries = Path.Combine(root, "updates.txt");
            File.WriteAllText(entries, "\\Kiosk\r\n\\Tools\r\n");
            File.Delete(Entries);
            File.Move(entries, Entries);
        }

        // Serves the root folder over FTP on 127.0.0.1 to the user the updater logs in as, and points the updater at it.
        void Serve(int port, string user, string password)
        {
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", string.Format("-m pyftpdlib -i 127.0.0.1 -p {0} -d \"{1}\" -u \"{2}\" -P \"{3}\"", port, root, user, password))
                { UseShellExecute = false, RedirectStandardError = true });
            server.BeginErrorReadLine();
            Assert.True(TcpDevice.WaitFor(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } }));
            LocalSettings.WriteString("Updates", "HostName", "127.0.0.1");
            LocalSettings.WriteInt("Updates", "Port", port);
        }

        void Put(string folder, string name, string text, DateTime time)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), text);
            File.SetLastWriteTime(Path.Combine(folder, name), time);
        }

        string Update(string name)
        {
            string file = @"\NAND_Flash\extern\update\" + name;
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        void AssertReboot()
        {
            Assert.True(TcpDevice.WaitFor(() => File.Exists(@"\Windows\SetPowerState.log")));
            Assert.Contains("reboot", File.ReadAllLines(@"\Windows\SetPowerState.log"));
        }

        [Fact]
        public void TheScheduledCheckDownloadsWhatIsNewerOnTheServerIntoTheUpdateFolderAndAsksForTheReboot()
        {
            Serve(18701, "indicator", "<password>");
            string kiosk = Path.Combine(root, "Kiosk", id), device = @"\NAND_Flash\" + id;
            Put(kiosk, "new.txt", "new", DateTime.Now);
            Put(kiosk, "old.txt", "old on server", DateTime.Now);
            Put(kiosk, "kept.txt", "kept on server", DateTime.Now);
            Put(Path.Combine(root, "Tools", id, "sub"), "tool.txt", "tool", DateTime.Now);
            Put(device, "old.txt", "old", new DateTime(2000, 1, 1));
            Put(device, "kept.txt", "kept", DateTime.Now.AddDays(1));
            LocalSettings.WriteBool("Updates", "Enabled", true);
            LocalSettings.WriteDateTime("Updates", "Time", DateTime.Today);

            using (var control = new UpdateControl())
            {
                typeof(UpdateControl).GetMethod("tmrUpdates_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { null, EventArgs.Empty });
                Thread updater = (Thread)typeof(UpdateControl).GetField("Updater", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
                Assert.True(updater.Join(60000));
            }

            Assert.Equal(new[] { "new", "old on server", null, "tool" }, new[] { Update(id + @"\new.txt"), Update(id + @"\old.txt"), Update(id + @"\kept.txt"), Update(id + @"\sub\tool.txt") });
            AssertReboot();
        }

        [Fact]
        public void UpdateSettingsSavesItsSwitchAndTimeAndUpdateNowRunsTheCheck()
        {
            Serve(18702, "<ftp-user>", "<ftp-password>");
            Put(Path.Combine(root, "Tools"), id + ".txt", "tool", DateTime.Now);
            LocalSettings.WriteBool("Updates", "Enabled", false);
            string message = null;
            using (var panel = new UpdateSettings())
            {
                Ui.WhenOpen<BaseDialog>(popup =>
                {
                    Ui.Tap(Ui.Find<SlideSwitch>(popup)[0], 5, 5);
                    Ui.Find<DateTimePicker>(popup)[0].Value = new DateTime(2000, 1, 1, 5, 30, 0);
                    Ui.WhenOpen<MessageDialog>(done =>
                    {
                        message = Ui.Find<Label3D>(done)[0].Text;
                        AdminDialogTests.TapButton(done, "OK");
                    });
                    Ui.Tap(Ui.Find<Button>(popup).Find(button => button.Text == "Update Now"), 5, 5);
                    AdminDialogTests.TapButton(popup, "OK");
                });
                PopupDlg.ShowPanel(panel);
            }

            Assert.Equal("Updates Were Found", message);
            Assert.True(UpdateSettings.Enabled);
            Assert.Equal(new TimeSpan(5, 30, 0), UpdateSettings.TimeOfDay.TimeOfDay);
            Assert.Equal("tool", Update(id + ".txt"));
            AssertReboot();
        }

        public void Dispose()
        {
            if (server != null)
            {
                server.Kill();
                server.WaitForExit();
            }
            Directory.Delete(root, true);
            File.Delete(Entries);
            foreach (string folder in new[] { @"\NAND_Flash\" + id, @"\NAND_Flash\extern\update" })
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            if (Directory.Exists(@"\NAND_Flash\extern") && Directory.GetFileSystemEntries(@"\NAND_Flash\extern").Length == 0)
                Directory.Delete(@"\NAND_Flash\extern");
        }
    }
}

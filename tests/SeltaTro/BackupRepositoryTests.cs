using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SeltaTro;
using SeltaTro.Controls;
using SeltaTro.Data;
using SeltaTro.Forms;
using SeltaTro.Utility;
using Xunit;

namespace Tests.SeltaTro
{
    // A table whose name is a word of SQL.
    public class Order : BaseObject
    {
        public Order(Session session) : base(session) { }
        public Order(Session session, DataRow row) : base(session, row) { }
        public string Customer { get; set; }
    }

    /// <summary>
    /// The device's database copied to the removable storage, \Hard disk and \Storage Card (under / here), and back.
    /// </summary>
    [Collection("Forms")]
    public class BackupRepositoryTests : IDisposable
    {
        static readonly string[] Storages = { "/Hard disk", "/Storage Card" };
        readonly string name = Guid.NewGuid().ToString("N");
        readonly List<string> created = new List<string>();
        readonly List<string> finished = new List<string>();

        public BackupRepositoryTests()
        {
            LocalSettings.FileName = Ui.SettingsFile;
            foreach (string storage in Storages)
                foreach (string folder in new[] { storage, storage + "/Databases" })
                    if (!Directory.Exists(folder))
                        created.Insert(0, folder);
            foreach (string storage in Storages)
                Directory.CreateDirectory(storage);
        }

        public void Dispose()
        {
            foreach (string storage in Storages)
                File.Delete(Copy(storage).Catalog);
            foreach (string folder in created)
                try { Directory.Delete(folder); } catch (IOException) { }
        }

        // The device's database, with trucks P0 to P2 and the orders of Mill and Quarry.
        ProgramRepository Device(Session.Providers provider, string extension)
        {
            string folder = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(folder);
            LocalSettings.WriteInt("Database", "Provider", (int)provider);
            LocalSettings.WriteString("Database", "Catalog", Path.Combine(folder, name + extension));
            var repository = new ProgramRepository(typeof(Truck), typeof(Order));
            for (int i = 0; i < 3; i++)
            {
                Truck truck = repository.CreateObject<Truck>();
                truck.Plate = "P" + i;
                truck.Axles = 1;
                truck.Save();
            }
            foreach (string customer in new[] { "Mill", "Quarry" })
            {
                Order order = repository.CreateObject<Order>();
                order.Customer = customer;
                order.Save();
            }
            return repository;
        }

        Session Copy(string storage)
        {
            return new Session { Provider = Session.Providers.SQLCe, Catalog = storage + "/Databases/" + name + ".sdf" };
        }

        static string Contents(Session session)
        {
            try
            {
                List<string> rows = session.GetObjects<Truck>("SELECT * FROM [Truck] ORDER BY [Plate]").ConvertAll(t => t.Plate + ":" + t.Axles);
                rows.AddRange(session.GetObjects<Order>("SELECT * FROM [Order] ORDER BY [Customer]").ConvertAll(o => o.Customer));
                return string.Join(" ", rows);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        // Taps the progress dialog's button, as the user does, once it offers "Finished!".
        void CloseWhenFinished(BackupStatus status)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                ImageButton button = Ui.Find<ImageButton>(status)[0];
                if (button.Text == "Finished!")
                {
                    timer.Dispose();
                    finished.Add(button.Text);
                    Ui.Tap(button, 10, 10);
                }
            };
            timer.Start();
        }

        internal static bool Pump(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until)
                Application.DoEvents();
            return done();
        }

        // Runs the Database entry from the admin menu and closes its progress dialog when it has finished.
        void RunFromMenu(string entry)
        {
            Ui.WhenOpen<AdminDialog>(menu =>
            {
                Ui.WhenOpen<BackupStatus>(CloseWhenFinished);
                AdminDialogTests.TapTile(Ui.Find<GalleryControl>(menu)[0], entry);
                AdminDialogTests.Close(menu);
            });
            AdminDialog.ShowUserSettings(typeof(BackupRepositoryTests).Assembly, AdminGroup.User);
        }

        [Fact]
        public void BackupCopiesEveryTableToBothStoragesWithProgressAndDropsTheRowsDeletedSince()
        {
            const string all = "P0:1 P1:1 P2:1 Mill Quarry";
            using (ProgramRepository device = Device(Session.Providers.SQLite, ".db"))
            {
                RunFromMenu("Backup");
                Assert.True(Pump(() => finished.Count == 1 && Contents(Copy(Storages[1])) == all));
                Assert.Equal(all, Contents(Copy(Storages[0])));

                device.FindObject<Order>("Customer", "Quarry").OnDelete();
                Ui.WhenOpen<BackupStatus>(CloseWhenFinished);
                new BackupRepository().BackupToFlash();
                Assert.True(Pump(() => finished.Count == 2 && Contents(Copy(Storages[1])) == "P0:1 P1:1 P2:1 Mill"));
                Assert.Equal("P0:1 P1:1 P2:1 Mill", Contents(Copy(Storages[0])));
            }
        }

        [Fact]
        public void CancelStopsTheBackupBeforeItsFirstTable()
        {
            using (Device(Session.Providers.SQLCe, ".sdf"))
            {
                Ui.WhenOpen<BackupStatus>(status =>
                {
                    Ui.Tap(Ui.Find<ImageButton>(status)[0], 10, 10);
                    CloseWhenFinished(status);
                });
                // WhenOpen's timer (100 ms) is due before the backup pumps messages, so it finds the dialog at its first step.
                Thread.Sleep(200);
                new BackupRepository().BackupToFlash();

                Assert.True(Pump(() => finished.Count == 1));
                Assert.Equal("", Contents(Copy(Storages[0])));
                Assert.False(File.Exists(Copy(Storages[1]).Catalog));
            }
        }

        [Fact]
        public void RestoreCopiesTheBackupBackIntoTheDevicesDatabase()
        {
            using (ProgramRepository device = Device(Session.Providers.SQLCe, ".sdf"))
            {
                Ui.WhenOpen<BackupStatus>(CloseWhenFinished);
                new BackupRepository().BackupToFlash();
                Assert.True(Pump(() => finished.Count == 1 && Contents(Copy(Storages[1])) == "P0:1 P1:1 P2:1 Mill Quarry"));
                Truck changed = device.FindObject<Truck>("Plate", "P0");
                changed.Axles = 5;
                changed.Save();
                device.FindObject<Order>("Customer", "Quarry").OnDelete();

                RunFromMenu("Restore");

                Assert.True(Pump(() => finished.Count == 2));
                Assert.Equal("P0:1 P1:1 P2:1 Mill Quarry", Contents(device.session));
            }
        }
    }
}
